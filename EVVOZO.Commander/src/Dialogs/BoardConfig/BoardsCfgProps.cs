namespace EVVOZO.Commander.Dialogs.BoardConfig
{
    /// <summary>
    /// Names of the BoardsCfgModel values that hold board and configuration lists/selection.
    /// </summary>
    public enum LProp { BoardName, BoardData, ActiveBoard, ActiveConfig }

    /// <summary>
    /// Names of the BoardsCfgModel values that hold versions and the command status line.
    /// </summary>
    public enum VProp { BoardVersion, ConfigVersion, CurrentCmdInfo, CmdInfoColor }

    /// <summary>
    /// Names of the BoardsCfgModel switches.
    /// </summary>
    public enum BProp { CanSelectBoard, CanSendConfig }
}
