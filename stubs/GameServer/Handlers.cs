// Stand-in server's request handlers: one method per C_ opcode, named like it, in one file per area
// (Handlers.Login.cs, Handlers.Battle.cs ...). A method replies with the S_ message the client waits for, after
// the pushes its data comes in.
namespace GameServer
{
    public static partial class Handlers
    {
    }
}
