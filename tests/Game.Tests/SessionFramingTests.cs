/*
 * Connects the game's common session to a loopback listener and checks the framing in both
 * directions: it parses one client frame by hand, then sends server frames built by Frame,
 * including two in one write and one split mid-header, and expects the handler to receive all
 * three in order. WaitFor polls the session between steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ProtoBuf;
using Xunit;

// The game socket's framing (SessionUnit in GameDefine.cs): 3-byte big-endian body length, 2-byte
// big-endian opcode, protobuf-net body; both ways over a real loopback socket.
[Collection("session")]
public class SessionFramingTests
{
    internal static byte[] Frame(pb.OPCODE opcode, object msg)
    {
        MemoryStream body = new MemoryStream();
        Serializer.NonGeneric.Serialize(body, msg);
        int len = (int)body.Length;
        MemoryStream frame = new MemoryStream();
        // Header is three length bytes, most significant first, then two opcode bytes; a 300-byte
        // body gives 00 01 2C.
        frame.Write(new byte[] { (byte)(len >> 16), (byte)(len >> 8), (byte)len, (byte)((int)opcode >> 8), (byte)opcode }, 0, 5);
        body.WriteTo(frame);
        return frame.ToArray();
    }

    static void WaitFor(Func<bool> done)
    {
        // Polls up to 500 times at 10 ms, about five seconds, then asserts once more so a timeout
        // fails the test.
        for (int i = 0; i < 500 && !done(); i++) Thread.Sleep(10);
        Assert.True(done());
    }

    [Fact]
    public void SendsAndReceivesFramesOverTheCommonSocket()
    {
        // Port 0 lets the system pick a free port, read back on the next lines.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        AsyncSocket.ConnectResult? result = null;
        Session.Connect(SessionType.Common, "127.0.0.1", port, 3000, r => result = r);
        TcpClient server = listener.AcceptTcpClient();
        // ThreadEvent.DispatchAll is pumped on each poll while waiting for the connect callback to
        // set result.
        WaitFor(() => { ThreadEvent.DispatchAll(); return result != null; });
        Assert.Equal(AsyncSocket.ConnectResult.Success, result);

        // client -> server: the header carries the body length and the opcode
        Session.SendMessage(pb.OPCODE.LOGIN_C_PING, new pb.login.C_PING { client_recv_number = 300 });
        NetworkStream net = server.GetStream();
        byte[] head = new byte[5];
        int got = 0;
        while (got < 5) got += net.Read(head, got, 5 - got);
        int bodyLen = (head[0] << 16) | (head[1] << 8) | head[2];
        Assert.Equal((int)pb.OPCODE.LOGIN_C_PING, (head[3] << 8) | head[4]);
        byte[] body = new byte[bodyLen];
        got = 0;
        while (got < bodyLen) got += net.Read(body, got, bodyLen - got);
        Assert.Equal(300, Serializer.Deserialize<pb.login.C_PING>(new MemoryStream(body)).client_recv_number);

        // server -> client: two frames in one write and a third split across writes all reach the handler, in order
        List<long> seen = new List<long>();
        Session.SetHandler<pb.arena.S_WORLD_RANK_UTC_UPDATE>(pb.OPCODE.ARENA_S_WORLD_RANK_UTC_UPDATE, m => seen.Add(m.next_refresh_utc));
        byte[] a = Frame(pb.OPCODE.ARENA_S_WORLD_RANK_UTC_UPDATE, new pb.arena.S_WORLD_RANK_UTC_UPDATE { next_refresh_utc = 1 });
        // A value above 32 bits checks that large longs survive the round trip.
        byte[] b = Frame(pb.OPCODE.ARENA_S_WORLD_RANK_UTC_UPDATE, new pb.arena.S_WORLD_RANK_UTC_UPDATE { next_refresh_utc = 1L << 40 });
        byte[] c = Frame(pb.OPCODE.ARENA_S_WORLD_RANK_UTC_UPDATE, new pb.arena.S_WORLD_RANK_UTC_UPDATE { next_refresh_utc = 3 });
        byte[] ab = new byte[a.Length + b.Length];
        a.CopyTo(ab, 0); b.CopyTo(ab, a.Length);
        net.Write(ab, 0, ab.Length);
        // Only three bytes, less than the five-byte header, are sent first; the sleep gives them
        // time to arrive on their own.
        net.Write(c, 0, 3);
        net.Flush();
        Thread.Sleep(50);
        net.Write(c, 3, c.Length - 3);
        // Session.Update is called on each poll because the handler is only checked through it
        // here.
        WaitFor(() => { Session.Update(); return seen.Count == 3; });
        Assert.Equal(new List<long> { 1, 1L << 40, 3 }, seen);

        Session.Close(SessionType.Common);
        server.Close();
        listener.Stop();
    }
}
