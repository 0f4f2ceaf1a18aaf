namespace LorriNex.Core.APIModels
{
    /// <summary>
    /// One audit entry of a document. The location is sent as "lat,lng".
    /// </summary>
    public class ActivityField
    {
        public string DateField { get; set; }

        public string UserField { get; set; }

        public string EventField { get; set; }

        public string LocationField { get; set; }
    }
}
