namespace CommonComponents
{
    /// <summary>
    /// State shown by InternetLinkControl.LinkStatus.
    /// </summary>
    public enum ILC_LINK_STATUS
    {
        OFF,
        LINKING,
        ON,
        ERROR,
        UNKNOWN
    }
}
