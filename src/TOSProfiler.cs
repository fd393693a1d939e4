/// <summary>
/// Profiling hooks. Game declares itself a profiling delegate; no member of it is called.
/// </summary>
public static class TOSProfiler
{
    public interface IProfilingDelegate
    {
    }
}
