namespace Calvanex.Domain.Catalogue.OrmLite
{
    /// <summary>
    /// A preparation additional event that DisconnectedActualizeEventsService created or changed:
    /// its name and settings, handed on to the other nodes (SyncAdditionalEventJsonSettingsByNameCalvanexJob).
    /// </summary>
    public class PreparationAdditionalEvent
    {
        public string Name { get; set; }

        public string JsonSettings { get; set; }
    }
}
