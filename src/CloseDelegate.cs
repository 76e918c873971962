/// <summary>
/// No arguments: runs when a message popup is closed.
/// </summary>
public delegate void CloseDelegate();
