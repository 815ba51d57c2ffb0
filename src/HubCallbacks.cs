/// <summary>
/// Hub callback handler.
/// </summary>

public delegate void HubCallbackType(HubCallbackArgs args);
