namespace Base.Types
{
    /// <summary>
    /// Channel layouts (_1channel.._4channels, used by Config) and trace area layouts inside a
    /// channel (Quad, Display1..Display4, used by CHConfig and ChannelControl).
    /// </summary>
    public enum LayoutType
    {
        _1channel,
        _2channels,
        _3channels,
        _4channels,
        Quad,
        Display1,
        Display2,
        Display3,
        Display4
    }

    public enum SweepMode
    {
        Hold,
        Single,
        Continuous
    }

    public enum MarkerSearchType
    {
        Normal,
        Max,
        Min,
        Peak,
        Target
    }

    /// <summary>
    /// Decimal, Percent, Freq and dbM are the input bar's kinds of value; the UnitType_ names are
    /// the menu items' kinds, which the main form maps onto the input bar's.
    /// </summary>
    public enum UnitType
    {
        Decimal,
        Percent,
        Freq,
        dbM,
        UnitType_None,
        UnitType_Normal,
        UnitType_Frequency
    }

    public enum ButtonType
    {
        Enter,
        Close
    }
}
