namespace Utility.Enums
{
    /// <summary>
    /// Codes are numbered implicitly by position and go over the wire, so add new ones only just
    /// before None and never reorder or remove any, or every later code shifts for both ends.
    /// </summary>
    public enum RSMessage
    {
        ProtocolVersion_VersionNumber,
        Command_Stop,
        Command_HeartBeat,
        Command_Restart,
        Command_CtrlAltDel,
        Security_AcceptenceMessage,
        Security_Passcode,
        RemoteScreen_AsyncUpdate,
        RemoteScreen_SyncUpdate,
        /// <summary>
        /// H264 variants sit next to their plain forms; each is its own code, not a flag.
        /// </summary>
        RemoteScreen_H264_SyncUpdate,
        RemoteScreen_StopSending,
        RemoteScreen_ScreenAck,
        RemoteScreen_CompressPercent,
        RemoteScreen_UpdateDelay,
        RemoteScreen_Compression,
        RemoteScreen_H264Compression,
        RemoteScreen_MaxSize,
        RemoteScreen_Rotate,
        RemoteScreen_Skew,
        RemoteScreen_ImageType,
        RemoteScreen_Play,
        RemoteScreen_Pause,
        CameraPrimary_AsyncUpdate,
        CameraPrimary_SyncUpdate,
        CameraPrimary_StopSending,
        CameraPrimary_ScreenAck,
        CameraPrimary_CompressPercent,
        CameraPrimary_UpdateDelay,
        CameraPrimary_JpegCompression,
        Keyboard_Key,
        FileSystem_List,
        FileSystem_Download,
        FileSystem_Upload,
        FileSystem_ResumeUpload,
        FileSystem_Open,
        ClipBoard_SetCipboard,
        ClipBoard_GetCipboard,
        ClipBoard_ClearClipBoard,
        Touch_Down,
        Touch_Up,
        Touch_Move,
        Touch_Click,
        Touch_LongPress,
        Touch_SwipeLeft,
        Touch_SwipeDown,
        Touch_SwipeUp,
        Touch_SwipeRight,
        Swipe,
        /// <summary>
        /// H264 touch codes follow the plain touch codes; both ends must agree on this position.
        /// </summary>
        Touch_Up_H264,
        Touch_Down_H264,
        Touch_Move_H264,
        Touch_Click_H264,
        Touch_LongPress_H264,
        Swipe_H264,
        Process_List,
        Process_Kill,
        Process_KillAll,
        Process_Restart,
        Process_RestartAll,
        Shell_Start,
        Shell_Command,
        Shell_Exit,
        /// <summary>
        /// None comes last, so it shifts whenever a code is added before it.
        /// </summary>
        None
    }
}
