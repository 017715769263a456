// Stand-in game and chat server: TCP on 127.0.0.1, frames as the game's SessionUnit writes them (3-byte big-endian
// body length, 2-byte big-endian opcode, protobuf-net body of the game's own pb classes). Each request goes to the
// method of Handlers named like its opcode (LOGIN_C_PING ...), whose second parameter's type is the message's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using ProtoBuf;

namespace GameServer
{
    public class Server
    {
        public Settings Settings;
        public World World;
        TcpListener mGame, mChat;
        Backend mBackend;
        readonly List<Client> mClients = new List<Client>();
        static readonly Dictionary<pb.OPCODE, MethodInfo> sHandlers = new Dictionary<pb.OPCODE, MethodInfo>();

        static Server()
        {
            foreach (MethodInfo m in typeof(Handlers).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                pb.OPCODE op;
                if (Enum.TryParse(m.Name, out op) && m.GetParameters().Length == 2) sHandlers[op] = m;
            }
        }

        public static Server Start(Settings settings, World world)
        {
            Server s = new Server { Settings = settings, World = world };
            s.mGame = s.Listen(settings.GamePort, false);
            s.mChat = s.Listen(settings.ChatPort, true);
            s.mBackend = Backend.Start(s, settings.BackendUrl);
            return s;
        }

        TcpListener Listen(int port, bool chat)
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, port);
            l.Start();
            new Thread(() =>
            {
                try
                {
                    for (; ; )
                    {
                        TcpClient tcp = l.AcceptTcpClient();
                        Client c = new Client(this, tcp, chat);
                        lock (mClients) mClients.Add(c);
                        new Thread(c.Run) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
            return l;
        }

        public void Stop()
        {
            mGame.Stop();
            mChat.Stop();
            mBackend.Stop();
            foreach (Client c in Clients()) c.Close();
        }

        /// <summary>Every connected client (game and chat), for pushes to others.</summary>
        public List<Client> Clients() { lock (mClients) return new List<Client>(mClients); }

        internal void Remove(Client c) { lock (mClients) mClients.Remove(c); }

        internal void Dispatch(Client c, pb.OPCODE op, byte[] body)
        {
            MethodInfo m;
            if (!sHandlers.TryGetValue(op, out m))
            {
                Console.Error.WriteLine("no handler for {0}", op);
                return;
            }
            object msg = Serializer.NonGeneric.Deserialize(m.GetParameters()[1].ParameterType, new MemoryStream(body));
            lock (World)
            {
                // The client numbers the game requests past LOGIN_S_PONG; S_RECONNECT tells it how many arrived.
                if (!c.IsChat && c.Player != null && op > pb.OPCODE.LOGIN_S_PONG) c.Player.RecvNumber++;
                try { m.Invoke(null, new object[] { c, msg }); }
                catch (TargetInvocationException e) { Console.Error.WriteLine("{0}: {1}", op, e.InnerException); }
            }
        }
    }

    public class Client
    {
        public readonly Server Server;
        public readonly bool IsChat;
        /// <summary>The player this connection authenticated as; null before auth.</summary>
        public Player Player;
        readonly TcpClient mTcp;
        readonly NetworkStream mStream;

        public Client(Server server, TcpClient tcp, bool chat)
        {
            Server = server;
            mTcp = tcp;
            mStream = tcp.GetStream();
            IsChat = chat;
        }

        public World World { get { return Server.World; } }

        internal void Run()
        {
            try
            {
                byte[] head = new byte[5];
                for (; ; )
                {
                    if (!ReadFully(head)) break;
                    int len = (head[0] << 16) | (head[1] << 8) | head[2];
                    pb.OPCODE op = (pb.OPCODE)((head[3] << 8) | head[4]);
                    byte[] body = new byte[len];
                    if (!ReadFully(body)) break;
                    Server.Dispatch(this, op, body);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            Close();
        }

        bool ReadFully(byte[] buf)
        {
            int got = 0;
            while (got < buf.Length)
            {
                int n = mStream.Read(buf, got, buf.Length - got);
                if (n <= 0) return false;
                got += n;
            }
            return true;
        }

        public void Send<T>(pb.OPCODE op, T msg)
        {
            MemoryStream body = new MemoryStream();
            Serializer.Serialize(body, msg);
            int len = (int)body.Length;
            byte[] frame = new byte[len + 5];
            frame[0] = (byte)(len >> 16); frame[1] = (byte)(len >> 8); frame[2] = (byte)len;
            frame[3] = (byte)((int)op >> 8); frame[4] = (byte)op;
            Array.Copy(body.GetBuffer(), 0, frame, 5, len);
            try { lock (mStream) mStream.Write(frame, 0, frame.Length); }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
        }

        public void Close()
        {
            mTcp.Close();
            Server.Remove(this);
        }
    }
}
