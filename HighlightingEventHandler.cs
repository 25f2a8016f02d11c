/// <summary>
/// Handler that receives a highlighting state flag and a z-write flag.
/// </summary>
public delegate void HighlightingEventHandler(bool state, bool zWrite);
