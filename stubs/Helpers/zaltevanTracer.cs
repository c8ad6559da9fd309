// Stand-in for the maker's tracer (ZALTEVAN.Comun.zaltevanTracer): writes to the same trace as Traces.
namespace ZALTEVAN.Comun
{
    public static class zaltevanTracer
    {
        public static void Trace(string message)
        {
            JalveTix.EvolutionLibrary.Traces.Trace(message);
        }
    }
}
