// Stand-in: the host's logging namespaces, which src/ imports and calls nothing in. A namespace
// reaches a referencing project only through a type in it, hence the one empty type.
namespace torneTec.Common.Logging.Log4NetHandler.TORNETEC
{
    internal static class LoggingNamespace { }
}
