namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Scripting interface of the CAN based DAQ settings.
    /// </summary>
    public interface IPmCANbasedDAQSettings
    {
    }
}
