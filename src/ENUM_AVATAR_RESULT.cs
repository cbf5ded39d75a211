/// <summary>
/// Six result values, numbered zero to five, from Failed to Finish.
/// </summary>
public enum ENUM_AVATAR_RESULT {
    eResult_Failed,
    eResult_Camera,
    eResult_Picture,
    eResult_Cancel,
    eResult_Success,
    eResult_Finish
}
