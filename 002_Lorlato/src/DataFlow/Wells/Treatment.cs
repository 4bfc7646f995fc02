using Lorlato.Core.Measurements;

namespace Lorlato.DataFlow.Wells
{
    /// <summary>
    /// What a well was treated with, and how much.
    /// </summary>
    public class Treatment
    {
        /// <summary>
        /// Whether the treatment is a control.
        /// </summary>
        public bool IsControl { get; }

        /// <summary>
        /// What the well was treated with.
        /// </summary>
        public string What { get; }

        /// <summary>
        /// How much the well was treated with.
        /// </summary>
        public AnonymousMeasurement HowMuch { get; }

        public Treatment(bool aIsControl, string aWhat, AnonymousMeasurement aHowMuch)
        {
            IsControl = aIsControl;
            What = aWhat;
            HowMuch = aHowMuch;
        }

        /// <summary>
        /// The treatment text: what, then how much, the amount formatted with <paramref name="aFormat" />.
        /// </summary>
        public string ToString(string aFormat) => $"{What} {HowMuch.ToString(aFormat)}";

        public override string ToString() => ToString(null);
    }
}
