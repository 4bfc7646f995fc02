/*
 * A COM-visible client that drives a device-control HTTP API at AxisUrl, covering playback,
 * recording, stimulation, the door and plate holder, heater, gas mixer, plate map, well tags and
 * experiment metadata. One HttpClient is shared by every call and by the ProtobufHelper built over
 * it, so both send to the same base address. Reads GET a resource path, mostly with ".protobuf"
 * added, and decode the body with ProtobufHelper. Writes send protobuf messages by PUT, PATCH or
 * POST through the helper, or multipart and form content through the client directly. Except
 * SetLoadedRawFileAsync, each public method that makes a request blocks on .Result. Dispose ends
 * the client, so no call can follow it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;
using Lorlato.Core;
using Lorlato.Files;
using Lorlato.NaCl.RemoteControl.API.Common;
using Lorlato.RemoteControl.Modules;

namespace Lorlato.RemoteControl
{
    /// <summary>
    /// Implementation of the remote making use of IAnalysisHostControlModules.
    /// </summary>
    [Guid("E7A75E0F-DA22-4321-8C16-DD14A18F8859") , ComVisible(true) , ClassInterface(ClassInterfaceType.AutoDispatch)]
    public sealed class NavigatorRemoteControl : INavigatorRemoteControl
    {
        /// <summary>
        /// Default wait, in milliseconds, used by the door and plate holder open and close methods
        /// when no timeout is passed.
        /// </summary>
        private const int mcDefaultMechanismSetTimeoutMs = 10000;

        /// <summary>
        /// Suffix that selects the protobuf form of a resource. GetMaestroOpenStatus appends it to
        /// its URL, and the other GET paths spell it out inline.
        /// </summary>
        private const string mcProtoBufExt = ".protobuf";

        /// <summary>
        /// The single client behind every request in this class. Its BaseAddress is what AxisUrl
        /// reads and writes. Dispose disposes it, so it is owned here even when a caller passed it
        /// in.
        /// </summary>
        private readonly HttpClient mrHttpClient;
        /// <summary>
        /// Built over the same client as mrHttpClient, so its PUT, PATCH and POST requests resolve
        /// against the same AxisUrl.
        /// </summary>
        private readonly ProtobufHelper mrProtobufHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigatorRemoteControl"/> class with a default HttpClient.
        /// </summary>
        public NavigatorRemoteControl() : this(new HttpClient()) { }

        /// <summary>
        /// Lets a caller supply the client. The constructor sets the base address on it, so the
        /// client must not have sent a request yet. From here on this object owns it and disposes
        /// it.
        /// </summary>
        internal NavigatorRemoteControl(HttpClient httpClient)
        {
            mrHttpClient = httpClient;
            AxisUrl = DefaultAxisUrl;
            mrProtobufHelper = new ProtobufHelper(httpClient, mcProtoBufExt);
        }

        public bool IsAxisAvailable()
        {
            // Limits the probe to 5 * 1000 = 5000 ms. A cancelled or failed GET surfaces through
            // .Result as an AggregateException, which the catch turns into false.
            using ( var cancellationTokenSource = new System.Threading.CancellationTokenSource( 5 * 1000 ) )
            {
                HttpResponseMessage response;
                try
                {
                    response = mrHttpClient.GetAsync( $"/axis" , cancellationTokenSource.Token ).Result;
                }
                catch ( AggregateException )
                {
                    return false;
                }
                // CheckErrorResponse runs outside the try, so anything it throws reaches the
                // caller and is not turned into false. The response from this probe is not
                // disposed here.
                response.CheckErrorResponse();
                return true;
            }
        }

        public void GetMaestroStatus(out bool isConnected, out bool isSelected)
        {
            // Both outputs start false so that the early return on 503 reports a device that is
            // neither connected nor selected.
            isConnected = false;
            isSelected = false;
            using ( var response = mrHttpClient.GetAsync( $"/axis/neurofaces/current.protobuf" ).Result )
            {
                // A 503 from this resource is taken to mean no device is connected. Every other
                // status goes to CheckErrorResponse.
                if ( response.StatusCode == HttpStatusCode.ServiceUnavailable )
                {
                    return;
                }

                response.CheckErrorResponse();
                var body = ProtobufHelper.DeserializeBodyAsProtobuf<NeurofaceResource>( response );
                // isConnected becomes true only after the body has been decoded, so a decoding
                // failure leaves both outputs false.
                isConnected = true;
                isSelected = body.IsSelected;
            }
        }

        public void RebootMaestro()
        {
            // PUT with no body. The response passes through CheckErrorResponse and is then
            // disposed, since nothing in it is read.
            mrHttpClient.PutAsync( "/axis/neurofaces/current/reboot" , null ).Result.CheckErrorResponse().Dispose();
        }

        #region NavigatorRemoteControl

        public void Dispose()
        {
            // The null-conditional covers a client that was never set, such as a null passed to
            // the internal constructor.
            mrHttpClient?.Dispose();
        }

        #endregion NavigatorRemoteControl

        /// <summary>
        /// Shared reader for the door and plate holder. For example
        /// "/axis/playcontrols/buttons/door" is requested as
        /// "/axis/playcontrols/buttons/door.protobuf".
        /// </summary>
        private MaestroOpenStatus GetMaestroOpenStatus( string aResourceUrl )
        {
            using ( var response = mrHttpClient.GetAsync( aResourceUrl + mcProtoBufExt ).Result )
            {
                response.CheckErrorResponse();
                return ProtobufHelper.DeserializeBodyAsProtobuf<MaestroOpenStatus>( response );
            }
        }

        /// <summary>
        /// Sets the maestro open status and waits til the hardware has physically moved into the new position, returns true when the hardware has physically moved. 
        /// </summary>
        /// <param name="aResourceUrl">The door / holder resource</param>
        /// <param name="aOpen">The setting to set open (or closed)<see cref="MaestroState"/></param>
        /// <param name="aTimeoutMs">How long to wait for the status to be changed. -1 to never timeout</param>
        /// <returns>True on setting the status otherwise false, usually caused by timeoutMs expiring.</returns>
        private bool SetMaestroOpenStatus( string aResourceUrl, bool aOpen, int aTimeoutMs )
        {
            // The target state is built once and reused by the loop below as the value to wait
            // for.
            var doorStatus = new MaestroOpenStatus()
            {
                MaestroState = aOpen ? MaestroState.Open : MaestroState.Closed
            };
            // The command is sent and checked before the stopwatch starts, so the timeout covers
            // only the wait for the hardware and not the PUT itself.
            mrProtobufHelper.SendPutProtobufAsync( aResourceUrl , doorStatus ).Result.CheckErrorResponse().Dispose();

            var doorTimer = System.Diagnostics.Stopwatch.StartNew();
            // The loop always reads the status at least once, so it returns true at once if the
            // hardware already reports the target state. A timeout of -1 never ends the wait. A
            // timeout of 0 still sends the command and checks once before giving up.
            while ( GetMaestroOpenStatus( aResourceUrl ).MaestroState != doorStatus.MaestroState )
            {
                // With the default 10000 ms, a mechanism that never arrives gets about one status
                // read every 500 ms. After about 20 sleeps the method returns false. Elapsed time
                // is checked only after a read that missed, so the final read can land slightly
                // past the timeout.
                if ( aTimeoutMs != -1 && doorTimer.ElapsedMilliseconds >= aTimeoutMs )
                {
                    return false;
                }
                // Blocks the calling thread between polls. Each poll is a separate GET request.
                System.Threading.Thread.Sleep( 500 );
            }

            return true;
        }

        /// <summary>
        /// IsMaestroDoorOpen and IsMaestroDoorClosed each compare against one value, so for any
        /// state other than Open or Closed both return false.
        /// </summary>
        public bool IsMaestroDoorOpen() => GetMaestroOpenStatus("/axis/playcontrols/buttons/door").MaestroState == MaestroState.Open;

        public bool IsMaestroDoorClosed() => GetMaestroOpenStatus( "/axis/playcontrols/buttons/door" ).MaestroState == MaestroState.Closed;

        /// <summary>
        /// Uses the "door" resource. The plate holder methods further down use "eject" with the
        /// same helper.
        /// </summary>
        public bool OpenMaestroDoor( int timeoutMs = mcDefaultMechanismSetTimeoutMs ) => SetMaestroOpenStatus( "/axis/playcontrols/buttons/door" , aOpen: true , aTimeoutMs: timeoutMs );

        public bool CloseMaestroDoor( int timeoutMs = mcDefaultMechanismSetTimeoutMs ) => SetMaestroOpenStatus( "/axis/playcontrols/buttons/door" , aOpen: false , aTimeoutMs: timeoutMs );

        /// <summary>
        /// Reads only the keep-open flag. This flag is held separately from the door's open or
        /// closed state.
        /// </summary>
        public bool IsKeepDoorOpenSet()
        {
            using ( var response = mrHttpClient.GetAsync($"/axis/playcontrols/buttons/keepdooropen.protobuf").Result )
            {
                response.CheckErrorResponse();
                return ProtobufHelper.DeserializeBodyAsProtobuf<KeepDoorOpenStatus>( response ).IsDoorKeptOpen;
            }
        }

        public void SetKeepDoorOpen( bool @set)
        {
            // Sends the whole KeepDoorOpenStatus with PUT, with the flag set to the caller's
            // value.
            var doorStatus = new KeepDoorOpenStatus() { IsDoorKeptOpen = @set };
            mrProtobufHelper.SendPutProtobufAsync( "/axis/playcontrols/buttons/keepdooropen" , doorStatus ).Result.CheckErrorResponse().Dispose();
        }

        public void SetExperimentInvestigator( string investigator )
        {
            // Only Investigator is filled in, and it is sent by PATCH. The Description, Folder and
            // RecordingName setters build the same kind of one-field Experiment for the same
            // resource.
            var experimentResource = new Experiment() { Investigator = investigator };
            mrProtobufHelper.SendPatchProtobufAsync( "/axis/streams/selected/experiment" , experimentResource ).Result.CheckErrorResponse().Dispose();
        }

        public void SetExperimentDescription( string description )
        {
            var experimentResource = new Experiment() { Description = description };
            mrProtobufHelper.SendPatchProtobufAsync( "/axis/streams/selected/experiment" , experimentResource ).Result.CheckErrorResponse().Dispose();
        }

        /// <summary>
        /// Plate holder state comes from the "eject" button resource. As with the door, Open and
        /// Closed are tested separately.
        /// </summary>
        public bool IsMaestroPlateHolderOpen() => GetMaestroOpenStatus("/axis/playcontrols/buttons/eject").MaestroState == MaestroState.Open;

        public bool IsMaestroPlateHolderClosed()=> GetMaestroOpenStatus( "/axis/playcontrols/buttons/eject" ).MaestroState == MaestroState.Closed;

        public bool OpenMaestroPlateHolder( int timeoutMs = mcDefaultMechanismSetTimeoutMs ) => SetMaestroOpenStatus( "/axis/playcontrols/buttons/eject" , aOpen: true , aTimeoutMs: timeoutMs );

        public bool CloseMaestroPlateHolder( int timeoutMs = mcDefaultMechanismSetTimeoutMs ) => SetMaestroOpenStatus( "/axis/playcontrols/buttons/eject" , aOpen: false , aTimeoutMs: timeoutMs );

        /// <summary>
        /// Adds the message as an Annotation to the Datastream.
        /// </summary>
        /// <remarks>
        /// The recorder must be recording in order for this tag to be added. Annotations are timestamped and appear in
        /// Data Format Exports that can be used in many statistical analysis software.
        /// </remarks>
        /// <param name="message">The message to be associated with this Annotation.</param>
        public void AddAnnotationTag( string message )
        {
            // The POST is checked by CheckErrorResponse. Nothing in this method tests whether
            // recording is active before sending.
            var tag = new AnnotationTag() { Text = message };
            mrProtobufHelper.SendPostProtobufAsync( "/axis/streams/selected/tags/annotation" , tag ).Result.CheckErrorResponse().Dispose();
        }

        public void AddDoseTag( System.Collections.Generic.IEnumerable<string> wells , System.Collections.Generic.IEnumerable<string> sourceWells , string description )
        {
            // Every name is parsed before anything is sent. The first name that fails to parse
            // throws an ArgumentException naming the list it came from, and no request is made.
            var wellLocations = new System.Collections.Generic.List<WellLocationResource>();
            foreach ( var wellName in wells )
            {
                if ( !WellLocationResource.TryParse( wellName , out var wellLocation ) )
                {
                    throw new ArgumentException($"Invalid well {wellName}" , nameof(wells));
                }
                wellLocations.Add( wellLocation );
            }

            var sourceWellLocations = new System.Collections.Generic.List<WellLocationResource>();
            foreach ( var sourceWellName in sourceWells )
            {
                if ( !WellLocationResource.TryParse( sourceWellName , out var wellLocation ) )
                {
                    throw new ArgumentException( $"Invalid well {sourceWellName}" , nameof(sourceWells) );
                }
                sourceWellLocations.Add( wellLocation );
            }

            // The two lists must be the same length. For example, two dosed wells with one source
            // well throws here. Two empty lists pass and send a tag with empty arrays.
            if ( wellLocations.Count != sourceWellLocations.Count )
            {
                throw new ArgumentException($"One source well is required for each dosed well. Found {wellLocations.Count} dosed wells, {sourceWellLocations.Count} source wells.");
            }

            // Both arrays keep the order in which the names were given.
            var tag = new DoseTag()
            {
                Description = description , WellLocations = wellLocations.ToArray() , SourceWellLocations = sourceWellLocations.ToArray()
            };
            mrProtobufHelper.SendPostProtobufAsync( "/axis/streams/selected/tags/dose" , tag ).Result.CheckErrorResponse().Dispose();
        }

        public void SetRawFileName( string fileName )
        {
            // Posts a new Raw output on the selected stream with the given file name.
            var streamNodeOutput = new StreamNodeOutput() { Format = OutputType.Raw , FileName = fileName };
            mrProtobufHelper.SendPostProtobufAsync( "/axis/streams/selected/outputs" , streamNodeOutput ).Result.CheckErrorResponse().Dispose();
        }

        /// <summary>
        /// Blocking wrapper over SetLoadedRawFileAsync. Any failure of the task reaches the caller
        /// wrapped in an AggregateException by .Result.
        /// </summary>
        public void SetLoadedRawFile( string location , out string description ) => description = SetLoadedRawFileAsync( location ).Result;

        public async System.Threading.Tasks.Task<string> SetLoadedRawFileAsync( string location )
        {
            // The server's reply to the POST is itself a RawFileResource. Its Description is
            // returned after CheckErrorResponse, and the response is disposed when the using ends.
            using ( var response = await mrProtobufHelper.SendPostProtobufAsync( "/axis/playcontrols/rawFile" , new RawFileResource { FilePath = location } ) )
            {
                return ProtobufHelper.DeserializeBodyAsProtobuf<RawFileResource>( response.CheckErrorResponse() ).Description;
            }
        }

        /// <summary>
        /// Gets the opened RAW file and description if one exists, else null.
        /// </summary>
        public void GetLoadedRawFile( out string location , out string description )
        {
            // Fills both outputs from the decoded RawFileResource. The status is not checked
            // before the body is decoded.
            using ( var response = mrHttpClient.GetAsync( "/axis/playcontrols/rawFile.protobuf" ).Result )
            {
                RawFileResource raw = ProtobufHelper.DeserializeBodyAsProtobuf<RawFileResource>( response );
                location = raw.FilePath;
                description = raw.Description;
            }
        }

        /// <summary>
        /// Gets the file path of the currently opened raw file.
        /// </summary>
        public string GetLoadedRawFile()
        {
            // Same GET as the two-output overload, returning only FilePath.
            using ( var response = mrHttpClient.GetAsync( "/axis/playcontrols/rawFile.protobuf" ).Result )
            {
                return ProtobufHelper.DeserializeBodyAsProtobuf<RawFileResource>( response ).FilePath;
            }
        }

        public void ApplyConfigurationFile( string filePath , bool clearOldConfig )
        {
            // Disposing the form also disposes the parts added to it.
            using ( var form = new MultipartFormDataContent() )
            {
                using ( var fs = new FileStream( filePath , FileMode.Open , FileAccess.Read , FileShare.Read ) )
                {
                    // The server receives the part name "Datastream Data" and the file name
                    // "Somefile.datastreams", not the local file's name.
                    form.Add(new StreamContent( fs ), "Datastream Data", "Somefile.datastreams");
                    // bool.ToString() sends "True" or "False".
                    form.Add( new StringContent( clearOldConfig.ToString() ) , "clearOldConfig" );
                    // The POST completes inside the FileStream's using block, so the stream stays
                    // open while its content is being sent.
                    mrHttpClient.PostAsync( $"/axis/streams/selected/configuration" , form ).Result.CheckErrorResponse().Dispose();
                }
            }
        }

        public void GetConfigurationFile( string filePath )
        {
            // The whole configuration is read into memory as bytes before anything is written to
            // disk.
            using ( var response = mrHttpClient.GetAsync( "/axis/streams/selected/configuration" ).Result.CheckErrorResponse() )
            {
                var bytes = response.Content.ReadAsByteArrayAsync().Result;
                var file = new FileInfo( filePath );
                // Create truncates an existing file, so no old trailing bytes remain.
                using ( var openStream = file.Open( FileMode.Create , FileAccess.Write ) )
                {
                    openStream.Write( bytes , 0 , bytes.Length );
                    openStream.Flush();
                    openStream.Close();
                }
            }
        }

        public void SetExperimentFolder( string folderPath )
        {
            var experimentResource = new Experiment() { Folder = folderPath };
            mrProtobufHelper.SendPatchProtobufAsync( "/axis/streams/selected/experiment" , experimentResource ).Result.CheckErrorResponse().Dispose();
        }

        public void SetExperimentRecordingName( string recordingName )
        {
            var experimentResource = new Experiment() { RecordingName = recordingName };
            mrProtobufHelper.SendPatchProtobufAsync( "/axis/streams/selected/experiment" , experimentResource ).Result.CheckErrorResponse().Dispose();
        }

        public void SelectMaestro()
        {
            var selectMaestroResource = new NeurofaceResource()
            {
                IsSelected = true,
            };

            // Sends IsSelected = true by PATCH. GetMaestroStatus reports the selection back.
            mrProtobufHelper.SendPatchProtobufAsync( "/axis/neurofaces/current" , selectMaestroResource ).Result.CheckErrorResponse().Dispose();
        }

        /// <summary>
        /// Gets or sets the URL of the Navigator + Analysis Host to be controlled.
        /// </summary>
        public string AxisUrl
        {
            get { return mrHttpClient.BaseAddress.AbsoluteUri; }
            // new Uri throws for a null, relative or malformed value. As noted at the constructor,
            // the change must come before the client's first request.
            set { mrHttpClient.BaseAddress = new Uri(value); }
        }

        /// <summary>
        /// Gets the default URL which hosts the Navigatro remote control API.
        /// </summary>
        public string DefaultAxisUrl => "http://localhost:2014";

        /// <summary>
        /// Only the status code matters here, and the body is never read. 503 means inactive. Any
        /// other status goes to CheckErrorResponse, and then true is returned.
        /// </summary>
        private bool IsButtonActive( string aButtonResource )
        {
            using ( var response = mrHttpClient.GetAsync( aButtonResource ).Result )
            {
                if ( response.StatusCode == HttpStatusCode.ServiceUnavailable )
                {
                    return false;
                }

                response.CheckErrorResponse();
                return true;
            }
        }

        private void PressButton( string aButtonResource )
        {
            // Pressing a button is a PUT with no body to the same path that IsButtonActive
            // queries.
            mrHttpClient.PutAsync( aButtonResource , null ).Result.CheckErrorResponse().Dispose();
        }

        public bool CanPlay() => IsButtonActive( $"/axis/playcontrols/buttons/play" );

        public bool CanPause() => IsButtonActive( $"/axis/playcontrols/buttons/pause" );

        public bool CanStop() => IsButtonActive( $"/axis/playcontrols/buttons/stop" );

        private void SetIsRecording( bool aIsRecording )
        {
            var recordingStatus = new RecordingStatus();
            // Stopping sends Stopped, which the server reads as the end of recording.
            recordingStatus.RecordingState = aIsRecording ? RecordingState.Recording : RecordingState.Stopped;
            // Sends the full RecordingStatus by PUT to the record button resource.
            mrProtobufHelper.SendPutProtobufAsync( "/axis/playcontrols/buttons/record" , recordingStatus ).Result.CheckErrorResponse().Dispose();
        }

        public void GetRecordingStatus( out bool isRecording , out bool canRecord )
        {
            using ( var response = mrHttpClient.GetAsync( $"/axis/playcontrols/buttons/record.protobuf" ).Result )
            {
                response.CheckErrorResponse();
                var recordingStatusResource = ProtobufHelper.DeserializeBodyAsProtobuf<RecordingStatus>( response );
                // isRecording is true only for the Recording state, so every other state reads as
                // not recording.
                isRecording = recordingStatusResource.RecordingState == RecordingState.Recording;
                canRecord = recordingStatusResource.IsEnabled;
            }
        }

        public bool CanStimulate()
        {
            using ( var response = mrHttpClient.GetAsync($"/axis/stimulations/selected.protobuf").Result )
            {
                // As with the device status, 503 means stimulation is not possible rather than an
                // error.
                if ( response.StatusCode == HttpStatusCode.ServiceUnavailable )
                {
                    return false;
                }

                response.CheckErrorResponse();
                // Only the Triggerable value counts as able to stimulate.
                return ProtobufHelper.DeserializeBodyAsProtobuf<Stimulation>( response ).StimulationTriggerability == StimulationTriggerability.Triggerable;
            }
        }

        public void LoadStimulationFile( string filePath )
        {
            using ( var form = new MultipartFormDataContent() )
            {
                using ( var fs = new FileStream( filePath , FileMode.Open , FileAccess.Read , FileShare.Read ) )
                {
                    // The part is named "stimulation", and its file name is the full local path as
                    // passed.
                    form.Add( new StreamContent( fs ) , "stimulation" , filePath );
                    mrHttpClient.PostAsync( $"/axis/stimulations/selected/load" , form ).Result.CheckErrorResponse().Dispose();
                }
            }
        }

        public void Play() => PressButton( $"/axis/playcontrols/buttons/play" );

        public void Pause() => PressButton( $"/axis/playcontrols/buttons/pause" );

        public void Stop() => PressButton( $"/axis/playcontrols/buttons/stop" );

        public void StartRecording() => SetIsRecording( true );

        public void StopRecording() => SetIsRecording( false );

        private void SetStimulatorState( bool aStimulating )
        {
            // The stimulator state is sent as form text, "running" or "idle", rather than as
            // protobuf. The response is then checked and disposed.
            PutSingleFormString( $"/axis/stimulations/selected/state" , "state" , aStimulating ? "running" : "idle" ).Result.CheckErrorResponse().Dispose();
        }

        private System.Threading.Tasks.Task<HttpResponseMessage> PutSingleFormString( string aUrl , string aFormVarName , string aValue )
        {
            // A one-entry form. For example it encodes to "state=running".
            var content = new FormUrlEncodedContent( new System.Collections.Generic.Dictionary<string, string>()
            {
                [aFormVarName] = aValue
            } );
            // Returns the task without waiting. The caller must wait for it and dispose the
            // response.
            return mrHttpClient.PutAsync( aUrl , content );
        }

        public void StartStimulating() => SetStimulatorState( true );

        public void StopStimulating() => SetStimulatorState( false );

        public void GetGasMixerStatus( out bool isGasMixerOn , out bool isGasMixerAutoControlled, out float co2ConcentrationSetPoint, out float currentCo2Concentration, out GasSourceTypeApi gasSourceType )
        {
            using ( var response = mrHttpClient.GetAsync( "/axis/neurofaces/current/gasmixer.protobuf" ).Result )
            {
                response.CheckErrorResponse();
                var gasMixerStatus = ProtobufHelper.DeserializeBodyAsProtobuf<GasMixerStatus>( response );
                // On is true only for Regulating. Paused and any other status read as off.
                isGasMixerOn = gasMixerStatus.RegulationStatus == RegulationStatus.Regulating;
                // Optional fields fall back to defaults when absent: false for auto control, 0 for
                // the set point and the enum default for the source type.
                isGasMixerAutoControlled = gasMixerStatus.IsAutoControlled.GetValueOrDefault(false);
                co2ConcentrationSetPoint = gasMixerStatus.Co2ConcentrationSetPoint.GetValueOrDefault( 0 );
                currentCo2Concentration = gasMixerStatus.CurrentCo2Concentration;
                gasSourceType = gasMixerStatus.GasSourceType.GetValueOrDefault();
            }
        }
        
        /// <summary>
        /// How the Gas Mixer should attempt to behave. All values are sent to the remote control API.
        /// </summary>
        /// <param name="isGasMixerOn">
        /// True for regulating, False for off (paused).
        /// </param>
        /// <param name="isGasMixerAutoControlled"> 
        /// Whether the gas mixer should control percentages 
        /// based on temperature, or have manual control of the percentages.
        /// </param>
        public void SetGasMixerStatus( bool isGasMixerOn , 
                                       bool isGasMixerAutoControlled , 
                                       float co2ConcentrationSetPoint,
                                       GasSourceTypeApi gasSourceType)
        {
            // Fills all four controllable fields, so one PATCH carries the complete requested
            // state.
            var gasMixerControlStatus = new GasMixerStatus
            {
                RegulationStatus = isGasMixerOn ? RegulationStatus.Regulating : RegulationStatus.Paused ,
                IsAutoControlled = isGasMixerAutoControlled ,
                Co2ConcentrationSetPoint = co2ConcentrationSetPoint,
                GasSourceType = gasSourceType
            };
            
            SendGasMixerControlUpdate( gasMixerControlStatus );
        }

        /// <summary>
        /// Command to disable gas mixer. Required to stop automation of gas.
        /// </summary>
        public void TurnOffGasMixer()
        {
            // Only RegulationStatus is set. The set point, auto control and source type are left
            // unset in the message.
            var gasMixerControlStatus = new GasMixerStatus
            {
                RegulationStatus = RegulationStatus.Paused ,
            };
            SendGasMixerControlUpdate( gasMixerControlStatus );
        }

        /// <summary>
        /// Command to enable gas mixer.
        /// </summary>
        public void TurnOnGasMixer( float co2ConcentrationSetPoint )
        {
            // Sets regulation and the set point together. Auto control and source type are left
            // unset.
            var gasMixerControlStatus = new GasMixerStatus
            {
                RegulationStatus = RegulationStatus.Regulating ,
                Co2ConcentrationSetPoint = co2ConcentrationSetPoint
            };
            SendGasMixerControlUpdate( gasMixerControlStatus );
        }

        /// <summary>
        /// Command See <see cref="GasMixerStatus.IsAutoControlled"/>.
        /// </summary>
        public void AutoControlGasMixer( float co2ConcentrationSetPoint )
        {
            // Sets auto control and the set point. RegulationStatus is left unset, so this call
            // does not itself switch regulation on or off.
            var gasMixerControlStatus = new GasMixerStatus
            {
                IsAutoControlled = true ,
                Co2ConcentrationSetPoint = co2ConcentrationSetPoint
            };
            SendGasMixerControlUpdate( gasMixerControlStatus );
        }

        private void SendGasMixerControlUpdate( GasMixerStatus gasMixerStatus )
        {
            // Every gas mixer command goes through this PATCH. The response is only checked and
            // then disposed.
            using ( var response = mrProtobufHelper.SendPatchProtobufAsync( "/axis/neurofaces/current/gasmixer" , gasMixerStatus ).Result )
            {
                response.CheckErrorResponse();
            }
        }

        public void GetHeaterStatus( out bool isHeaterOn ,
                                     out bool isHeaterAutoControlled ,
                                     out double temperatureSetPoint,
                                     out double currentTemperature)
        {
            using ( var response = mrHttpClient.GetAsync( "/axis/neurofaces/current/heater.protobuf" ).Result )
            {
                response.CheckErrorResponse();
                var heaterStatus = ProtobufHelper.DeserializeBodyAsProtobuf<HeaterStatus>( response );
                // The same mapping as the gas mixer: Regulating means on, and absent optional
                // values become false and 0.
                isHeaterOn = heaterStatus.RegulationStatus == RegulationStatus.Regulating;
                isHeaterAutoControlled = heaterStatus.IsAutoControlled.GetValueOrDefault( false );
                currentTemperature = heaterStatus.CurrentTemperature;
                temperatureSetPoint = heaterStatus.TemperatureSetPoint.GetValueOrDefault( 0 );
            }
        }

        /// <summary>
        /// Command to enable heater.
        /// </summary>
        public void TurnOnHeater( double temperatureSetPoint )
        {
            // The heater commands mirror the gas mixer ones. Each fills only the fields it names,
            // and the message is sent by PATCH in SendHeaterControlUpdate.
            var heaterControlStatus = new HeaterStatus
            {
                RegulationStatus = RegulationStatus.Regulating ,
                TemperatureSetPoint = temperatureSetPoint
            };
            SendHeaterControlUpdate( heaterControlStatus );
        }

        /// <summary>
        /// Command to disable heater.
        /// </summary>
        public void TurnOffHeater()
        {
            var heaterControlStatus = new HeaterStatus
            {
                RegulationStatus = RegulationStatus.Paused ,
            };
            SendHeaterControlUpdate( heaterControlStatus );
        }

        /// <summary>
        /// Command See <see cref="HeaterStatus.IsAutoControlled"/>.
        /// </summary>
        public void AutoControlHeater( double temperatureSetPoint )
        {
            // RegulationStatus is left unset here, as in AutoControlGasMixer.
            var heaterControlStatus = new HeaterStatus
            {
                IsAutoControlled = true ,
                TemperatureSetPoint = temperatureSetPoint
            };
            SendHeaterControlUpdate( heaterControlStatus );
        }

        private void SendHeaterControlUpdate( HeaterStatus heaterStatus )
        {
            using ( var response = mrProtobufHelper.SendPatchProtobufAsync( "/axis/neurofaces/current/heater" , heaterStatus ).Result )
            {
                response.CheckErrorResponse();
            }
        }

        /// <summary>
        /// The two outputs come from the same resource: the enum value and the server's name for
        /// the plate type.
        /// </summary>
        public void GetPlateType( out PlateTypeApi plateType, out string plateTypeString )
        {
            using ( var response = mrHttpClient.GetAsync( "/axis/neurofaces/current/plate/type.protobuf" ).Result )
            {
                response.CheckErrorResponse();
                var plateResource = ProtobufHelper.DeserializeBodyAsProtobuf<PlateTypeResource>( response );
                plateType = plateResource.PlateType;
                plateTypeString = plateResource.PlateTypeName;
            }
        }

        /// <summary>
        /// Reads the same plate type resource as GetPlateType and fills the same two outputs.
        /// </summary>
        public void GetConfigurationFile( out PlateTypeApi plateType, out string plateTypeString )
        {
            using ( var response = mrHttpClient.GetAsync( "/axis/neurofaces/current/plate/type.protobuf" ).Result )
            {
                response.CheckErrorResponse();
                var plateResource = ProtobufHelper.DeserializeBodyAsProtobuf<PlateTypeResource>( response );
                plateType = plateResource.PlateType;
                plateTypeString = plateResource.PlateTypeName;
            }
        }

        public void SetPlateType( Lorlato.NaCl.RemoteControl.API.Common.PlateTypeApi plateType )
        {
            // Only the enum value is sent. PlateTypeName is not set in the PUT.
            var plateTypeResource = new PlateTypeResource
            {
                PlateType = plateType ,
            };
            using ( var response = mrProtobufHelper.SendPutProtobufAsync("/axis/neurofaces/current/plate/type" , plateTypeResource ).Result )
            {
                response.CheckErrorResponse();
            }
        }

        public void GetCurrentPlate( out bool isPlateDocked, out string plateBarcode)
        {
            using ( var response = mrHttpClient.GetAsync( "/axis/neurofaces/current/plate.protobuf" ).Result )
            {
                response.CheckErrorResponse();
                var plateResource = ProtobufHelper.DeserializeBodyAsProtobuf<PlateResource>( response );
                // Docked only for the Docked value, so every other status reads as not docked.
                isPlateDocked = plateResource.PlateDockedStatus == PlateDockedStatus.Docked;
                // An empty barcode is reported as null, so callers see null for both a missing
                // barcode and an empty one.
                plateBarcode = string.IsNullOrEmpty( plateResource.PlateRawBarcode ) ? null : plateResource.PlateRawBarcode;
            }
        }

        /// <summary>
        /// Appends the notes for the plate well.
        /// </summary>
        /// <remarks>
        /// This will never overwrite the previous notes, it will always add the passed notes to the end of the current notes.
        /// </remarks>
        /// <param name="wellLocation">R1C4 for example</param>
        /// <param name="toAppend">Text to append</param>
        /// <param name="addNewLine">If adding a new line should be used to seperate the old notes from the new ones.</param>
        public void AppendToWellNotes( string wellLocation , string toAppend, bool addNewLine = false )
        {

            // This is a read-modify-write done in two requests with no lock. A change made to the
            // same well between the GET and the PUT is overwritten. A well location with no tag
            // is reported as an invalid location, as GetWellInfo does.
            var currentTag = GetWellTag( wellLocation ) ?? throw new ArgumentException( $"Invalid well location: {wellLocation}" , nameof(wellLocation) );

            // For example, notes "a" with "b" appended and addNewLine true become "a", a line
            // break, then "b". Null existing notes interpolate as empty, giving just "b".
            currentTag.Notes = $"{currentTag.Notes}{(addNewLine ? Environment.NewLine : string.Empty)}{toAppend}";

            // The whole tag read from the server is written back, so every other field keeps the
            // value the GET returned.
            SetWellTag( currentTag );
        }

        /// <summary>
        /// Gets the treatment, notes, color and flags of the specific well.
        /// </summary>
        /// <exception cref="System.ArgumentException">If the well tag doesn't exist, indicates invalid well format.</exception>
        public void GetWellInfo( string wellLocation ,
                                 out string treatment ,
                                 out string notes ,
                                 out string color , 
                                 out bool isControl ,
                                 out bool isActive )
        {
                // The location string goes to GetWellTag unparsed, so only the server's exact key
                // form is found.
                var tag = GetWellTag( wellLocation );

                if ( tag.IsNull() )
                {
                    // A location that is well formed but has no tag on the plate is reported the
                    // same way as a malformed one.
                    throw new ArgumentException( $"Invalid well location: {wellLocation}" ,nameof(wellLocation) );
                }

                treatment = tag.Treatment;
                notes = tag.Notes;
                color = tag.ColorHexString;
                isControl = tag.IsControl;
                isActive = tag.IsActive;
        }

        public void SetWellInfo( string wellLocation , string treatment , string notes , string color, bool isControl, bool isActive )
        {
            // Unlike GetWellInfo, the location is parsed here before anything is sent. A name that
            // fails to parse throws, and no request is made.
            if ( !WellLocationResource.TryParse( wellLocation , out var wellLoc ) )
            {
                throw new ArgumentException( $"Invalid well location {wellLocation}" , nameof(wellLocation) );
            }

            // Every field comes from the arguments. Existing notes are replaced rather than
            // appended, unlike AppendToWellNotes.
            var wellTag = new WellTagResource()
            {
                WellLocation = wellLoc,
                Treatment = treatment ,
                Notes = notes ,
                ColorHexString = color,
                IsControl = isControl,
                IsActive = isActive,
            };

            SetWellTag( wellTag );
        }

        public void SetPlateMapFromFile( string filePath )
        {
            var file = new System.IO.FileInfo( filePath );

            // Checked before reading, so a missing file gives an ArgumentException instead of a
            // FileNotFoundException.
            if ( !file.Exists )
            {
                throw new System.ArgumentException( "File not found" );
            }
            // The limit is 20 * 1000 * 1000 = 20,000,000 bytes. A file of exactly that length
            // passes, and one byte more is rejected.
            double tenMegs = 20 * 1000 * 1000;
            if ( file.Length > tenMegs )
            {
                throw new System.ArgumentException( "File too large" );
            }

            using ( var stream = file.Open( FileMode.Open , FileAccess.Read , FileShare.Read ) )
            {
                using ( var streamContent = new StreamContent( stream ) )
                {
                    // The file is sent as a raw octet stream body, not as a multipart form.
                    streamContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue( "application/octet-stream" );
                    using ( var response = mrHttpClient.PostAsync( "/axis/neurofaces/current/plate/file" , streamContent ).Result )
                    {
                        response.CheckErrorResponse();
                    }
                }
            }
        }

        public void GetPlateMapFile( string filePath )
        {
            // Same flow as GetConfigurationFile: the body is buffered in full and then written to
            // a truncated or new file.
            using ( var response = mrHttpClient.GetAsync( "/axis/neurofaces/current/plate/file" ).Result.CheckErrorResponse() )
            {
                var bytes = response.Content.ReadAsByteArrayAsync().Result;
                var file = new FileInfo( filePath );
                // Create truncates an existing file, so no old trailing bytes remain.
                using ( var openStream = file.Open( FileMode.Create , FileAccess.Write ) )
                {
                    openStream.Write( bytes , 0 , bytes.Length );
                    openStream.Flush();
                    openStream.Close();
                }
            }
        }

        /// <summary>
        /// Fetches the whole plate to find one well. Both AppendToWellNotes and GetWellInfo depend
        /// on the null result meaning no such well.
        /// </summary>
        private WellTagResource GetWellTag( string aWellLocation )
        {
            using ( var response = mrHttpClient.GetAsync( "/axis/neurofaces/current/plate.protobuf" ).Result.CheckErrorResponse())
            {
                PlateResource plate = ProtobufHelper.DeserializeBodyAsProtobuf<PlateResource>( response );

                // The lookup uses the caller's string as given, with no parsing, so it succeeds
                // only when the text matches the server's key form, such as R1C4. A plate with no
                // tags arrives with no dictionary at all.
                if ( plate.WellTags.IsNotNull() && plate.WellTags.TryGetValue( aWellLocation , out var wellTagResource ) )
                {
                    return wellTagResource;
                }

                // Null covers both a plate without tags and a key that does not match.
                return null;
            }
        }

        private void SetWellTag(WellTagResource aWellTag)
        {
            // PUT of one well's tag. The whole-plate PUT is in SendPlateMapAsync instead.
            using ( var response = mrProtobufHelper.SendPutProtobufAsync( "/axis/neurofaces/current/plate/well" , aWellTag ).Result )
            {
                response.CheckErrorResponse();
            }

        }

        [ExcludeFromDocFx]
        public bool SendDebugConsoleCommand( string aCommand )
        {
            // The command is sent as form field "command". Success is reported as a bool instead
            // of going through CheckErrorResponse, but a transport failure still throws from
            // .Result.
            var content = new FormUrlEncodedContent(new[]
            {
                new System.Collections.Generic.KeyValuePair<string, string>("command", aCommand),
            });
            using ( var response = mrHttpClient.PostAsync( "/axis/debugconsole" , content ).Result )
            {
                return response.IsSuccessStatusCode;
            }
        }

        [ExcludeFromDocFx]
        public Stimulator GetStimulatorState()
        {
            // Returns the decoded Stimulator resource itself rather than unpacking it into
            // outputs.
            using ( var response = mrHttpClient.GetAsync( $"/axis/neurofaces/current/stimulator.protobuf" ).Result )
            {
                response.CheckErrorResponse();
                return ProtobufHelper.DeserializeBodyAsProtobuf<Stimulator>( response );
            }
        }

        [ExcludeFromDocFx]
        public bool SetPlateResource(PlateResource plateMap)
        {
            // Reports the HTTP outcome as a bool, with no CheckErrorResponse. The response is
            // disposed after its status is read.
            using ( var response = SendPlateMapAsync( plateMap ).Result )
            {
                return response.IsSuccessStatusCode;
            }
        }

        private System.Threading.Tasks.Task<HttpResponseMessage> SendPlateMapAsync( PlateResource aPlateResource )
        {
            // Replaces the whole plate resource with PUT, in contrast to the single-well PUT in
            // SetWellTag.
            return mrProtobufHelper.SendPutProtobufAsync( $"/axis/neurofaces/current/plate" , aPlateResource );
        }
    }
}
