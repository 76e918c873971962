/// <summary>
/// Parameterless callback signature with no return value, so handlers receive no data.
/// </summary>
public delegate void YesOrNoDelegate();
