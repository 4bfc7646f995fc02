/*
 * Loads a plate map into the selected experiment by PUTting a JSON FilePath that names a file.
 * Saves the current plate map by GETting it and writing the raw response bytes to a local file.
 */
using System.IO;
using System.Net.Http;
using Lorlato.AxisZ.RemoteControl.API.Common;
using Lorlato.Files;

namespace Lorlato.RemoteControl.Modules
{
	[ExcludeFromDocFx]
	internal partial class AxisZPlateMapControl : IPlateMapControl
	{
		private readonly HttpClient mrHttpClient;
		private readonly JsonHelper mrJsonHelper;

		public AxisZPlateMapControl(HttpClient httpClient)
		{
			this.mrHttpClient = httpClient;
			this.mrJsonHelper = new JsonHelper(this.mrHttpClient);
		}

		public void SetPlateMapFromFile(string filePath)
		{
			FilePath plateMapFilePath = new FilePath
			{
				Path = filePath
			};

			// Only the path travels in the PUT body, not the file contents.
			using (HttpResponseMessage response = this.mrJsonHelper.SendPutAsync(AxisZResources.SelectedPlateMap, plateMapFilePath).Result)
			{
				response.CheckErrorResponse();
			}
		}

		public void GetPlateMapFile(string filePath)
		{
			using (HttpResponseMessage response = this.mrHttpClient.GetAsync(AxisZResources.SelectedPlateMap).Result.CheckErrorResponse())
			{
				// WriteAllBytes creates or overwrites the file at filePath with the body bytes
				// unchanged, without parsing them.
				File.WriteAllBytes(filePath, response.Content.ReadAsByteArrayAsync().Result);
			}
		}
	}
}
