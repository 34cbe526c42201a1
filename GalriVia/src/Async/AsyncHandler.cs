/*
 * Declares a parameterless, void-returning callback type for asynchronous work.
 */
namespace GalriVia.Async
{

    public delegate void AsyncHandler();

}
