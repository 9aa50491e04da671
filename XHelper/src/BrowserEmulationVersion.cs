/// <summary>
/// Emulation levels keyed to integer codes, from Default 0 up to 11001.
/// </summary>
public enum BrowserEmulationVersion : int
{
    Default = 0,
    Version7 = 7000,
    Version8 = 8000,
    Version8Standards = 8888,
    Version9 = 9000,
    Version9Standards = 9999,
    Version10 = 10000,
    Version10Standards = 10001,
    Version11 = 11000,
    Version11Edge = 11001
}
