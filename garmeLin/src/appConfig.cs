namespace garmeLin
{
    /// <summary>
    /// The three permissions are held as strings rather than bool values.
    /// </summary>
    public struct appConfig
    {
        public string allow_shutdown; //allowed remote shutdown
        public string allow_alarm; //allowed to set alarm condition
        public string allow_bypass; //allowed to set bypass mode
    }
}
