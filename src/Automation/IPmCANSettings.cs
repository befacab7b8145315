namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Scripting interface of the CAN settings: the bus timing registers.
    /// </summary>
    public interface IPmCANSettings
    {
        byte BTR0 { get; set; }
        byte BTR1 { get; set; }
    }
}
