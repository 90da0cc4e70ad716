namespace IReaper.Remind
{
    /// <summary>
    /// A reminder the RemindManager starts and stops.
    /// </summary>
    interface IReminder
    {
        RemindType Type { get; }

        void Start();

        void Stop();
    }
}
