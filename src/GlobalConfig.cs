/// <summary>
/// Holds a single compile-time flag, debug, fixed at true.
/// </summary>
public struct GlobalConfig
{
    public const bool debug = true;
}
