/// <summary>
/// Callback signature that hands subscribers an integer stage index and returns nothing.
/// </summary>
public delegate void stageDelegate(int indexStage);
