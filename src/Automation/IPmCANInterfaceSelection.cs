namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Scripting interface of the CAN interface selection.
    /// </summary>
    public interface IPmCANInterfaceSelection
    {
        string[] AvailableChannels { get; }
        string CurrentSelection { get; set; }
    }
}
