/*
 * Wraps a TCP client socket with asynchronous connect, send and receive, with shared state guarded
 * by lock(this). ConnectTo resolves the host once and caches it in mIPAddress, then starts a
 * connect and, if asked, a thread-pool timeout. OnConnect installs the socket, resets the send
 * state and posts the first receive. Send queues a message, CallSend batches queued messages into
 * mSendBuffer, and OnSend shifts any unsent remainder to the front before calling CallSend again.
 * OnReceive appends bytes to mRecvStream, calls mOnRecv until it returns false, then posts the
 * next receive, while connect results go to ThreadEvent.AddEvent instead of being called directly.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using Debug = UnityEngine.Debugger;

/// <summary>
/// TCP client that copies queued outgoing messages into one send buffer with at most one send
/// in flight, and appends incoming bytes to mRecvStream for mOnRecv.
/// </summary>
public class AsyncSocket
{
    /// <summary>
    /// Size of the receive buffer and of the first send buffer; CallSend can replace the send
    /// buffer with a larger one when a single message does not fit.
    /// </summary>
    private const int kBufferSize = 16384;

    /// <summary>
    /// Reused by later ConnectTo calls unless forceGetIPAddress is set; Close sets it back to null,
    /// so the next connect resolves the host again.
    /// </summary>
    private IPAddress mIPAddress = null;
    private Socket mSocket = null;
    private byte[] mRecvBuffer = new byte[kBufferSize];
    private byte[] mSendBuffer = new byte[kBufferSize];
    /// <summary>
    /// Number of bytes at the start of mSendBuffer still waiting to be sent; OnSend moves any
    /// unsent tail down to index 0.
    /// </summary>
    private int mSendSize = 0;
    /// <summary>
    /// Set by CallSend before BeginSend and cleared in OnSend; while it is set, Send calls only add
    /// to the queue.
    /// </summary>
    private bool mSending = false;
    private List<byte[]> mSendQueue = new List<byte[]>();
    /// <summary>
    /// Accumulates received bytes; OnConnect replaces it with a fresh stream and Close disposes it,
    /// which OnReceive relies on to stop decoding.
    /// </summary>
    private MemoryStream mRecvStream = new MemoryStream();
    private ConnectCallback mOnConnect = null;
    private RecvHandler mOnRecv = null;
    private bool mIsEditor;
    private int mTotalSendBytes;
    private int mTotalRecvBytes;


    public enum ConnectResult
    {
        Success,
        Failed,
        Timeout
    }
    public delegate void ConnectCallback(ConnectResult result);
    /// <summary>
    /// Called with the stream at position 0 after each receive; returning true makes DecodeData
    /// call it again at once, so it has to return false once it cannot consume another message.
    /// </summary>
    public delegate bool RecvHandler(MemoryStream stream);

    public AsyncSocket()
    {
        // Cached so the socket callbacks can gate editor-only logging with a plain field read.
        mIsEditor = Application.isEditor;
    }


    public bool Connected
    {
        get
        {
            lock (this) {
                if (null != mSocket) {
                    return mSocket.Connected;
                }
            }
            return false;
        }
    }

    public int TotalSendBytes { get { return mTotalSendBytes; } }
    public int TotalRecvBytes { get { return mTotalRecvBytes; } }


    // 解析ip地址
    private IPAddress GetIPAddress(string ipOrDns)
    {
        // Resolution is synchronous, so ConnectTo blocks until it completes; only the first
        // returned address is used.
        IPAddress[] ipaddrs = Dns.GetHostAddresses(ipOrDns);
        return ipaddrs[0];
    }

    /// <summary>
    /// Both callbacks are stored first so that failures inside can still be reported through
    /// CallConnectCallback. The method returns at once, and the result arrives later via OnConnect
    /// or OnConnectTimeout. A msTimeout of zero or less registers no timeout.
    /// </summary>
    public void ConnectTo(string ipOrDns, int port, int msTimeout, ConnectCallback callback, RecvHandler onRecv, bool forceGetIPAddress = false)
    {
        mOnConnect = callback;
        mOnRecv = onRecv;
        Debug.LogFormat("ConnectTo：{0}，port：{1}", ipOrDns, port);
        try {
            if (forceGetIPAddress || null == mIPAddress) {
                mIPAddress = GetIPAddress(ipOrDns);
                Debug.LogFormat("Connect Address：{0}，port：{1}", mIPAddress, port);
            }
            // The new socket travels as the async state and is assigned to mSocket only in
            // OnConnect, after EndConnect succeeds.
            Socket sock = new Socket(mIPAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            // Disables Nagle's algorithm so small messages go out without coalescing delay.
            sock.NoDelay = true;
            IAsyncResult result = sock.BeginConnect(mIPAddress, port, OnConnect, sock);
            if (msTimeout > 0) {
                // The wait runs once; if the connect completes first, the handle is signaled and
                // OnConnectTimeout runs with timedOut false and does nothing.
                ThreadPool.RegisterWaitForSingleObject(result.AsyncWaitHandle, OnConnectTimeout, sock, msTimeout, true);
            }
        }
        catch (System.Net.Sockets.SocketException e) {
            Debug.LogException(e);
            // A host name that cannot be resolved raises SocketException from Dns.GetHostAddresses
            // and is reported here as Failed.
            CallConnectCallback(ConnectResult.Failed);
        }
    }
   
    /// <summary>
    /// A second call finds mSocket null and returns. Shutdown is tried only on a connected socket,
    /// and its errors are logged so the socket is still closed. Disposing mRecvStream makes a
    /// decode running in OnReceive on another thread end with ObjectDisposedException.
    /// </summary>
    public void Close()
    {
        lock (this) {
            if (null == mSocket) {
                return;
            }
            if (mSocket.Connected) {
                try {
                    mSocket.Shutdown(SocketShutdown.Both);
                }
                catch (Exception e) {
                    Debug.LogException(e);
                }
            }
            mSocket.Close();
            mSocket = null;
            mRecvStream.Close();
            mIPAddress = null;
        }
    }

    /// <summary>
    /// The array is queued by reference until CallSend copies it into the send buffer, so the
    /// caller must not change it before then. Without a socket the call only logs and returns.
    /// </summary>
    public void Send(byte[] data)
    {
        if (null == mSocket) {
            UnityEngine.Debug.Log("Socket is NULL!");
            return;
        }
        lock (this) {
            mSendQueue.Add(data);
        }

        // Counted when queued, so TotalSendBytes includes bytes not yet written to the socket.
        mTotalSendBytes += data.Length;
        CallSend();
    }

    /// <summary>
    /// Runs on a thread-pool thread. Closing the pending socket abandons the connect attempt, and
    /// Close then tears down any earlier connection still held in mSocket.
    /// </summary>
    private void OnConnectTimeout(System.Object state, bool timedOut)
    {
        if (timedOut) {
            Socket pending = state as Socket;
            if (null != pending) {
                pending.Close();
            }
            Close();
            CallConnectCallback(ConnectResult.Timeout);
        }
    }

    /// <summary>
    /// Runs on the thread that completes the connect. The send state and the receive stream are
    /// reset before the success callback is queued, so messages queued for an earlier connection
    /// are dropped. The first receive is posted only on success; on failure the socket is closed
    /// and no receive starts.
    /// </summary>
    private void OnConnect(IAsyncResult asyncResult)
    {
        Socket socket = asyncResult.AsyncState as Socket;
        try {
            socket.EndConnect(asyncResult);
            mSocket = socket;
            mRecvStream = new MemoryStream();
            mSendSize = 0;
            mSending = false;
            mSendQueue.Clear();

            CallConnectCallback(ConnectResult.Success);
        }
        catch (Exception ex) {
            socket.Close();
            CallConnectCallback(ConnectResult.Failed);
            Debug.LogException(ex);
            return;
        }

        CallReceive();
    }

    /// <summary>
    /// Takes the callback and clears the field, so a later call for the same ConnectTo finds no
    /// callback and does nothing; the result is captured in the closure passed to
    /// ThreadEvent.AddEvent.
    /// </summary>
    private void CallConnectCallback(ConnectResult result)
    {
        ConnectCallback cb = mOnConnect;
        mOnConnect = null;

        if (null != cb) {
            ThreadEvent.AddEvent(() =>
            {
                cb(result);
            });
        }
    }

    /// <summary>
    /// Posts one BeginReceive into mRecvBuffer; OnReceive calls this again after decoding, so
    /// receives are chained one at a time. Does nothing once the socket is closed.
    /// </summary>
    private void CallReceive()
    {
        try {
            lock (this) {
                if (null != mSocket) {
                    mSocket.BeginReceive(mRecvBuffer, 0, kBufferSize, SocketFlags.None, OnReceive, this);
                }
            }
        }
        catch (Exception ex) {
            Debug.LogException(ex);
        }
    }

    /// <summary>
    /// Moves whole messages from the head of the queue into mSendBuffer and never splits one.
    /// Example with a 16384-byte buffer: with 10000 and 8000 bytes queued, the first is copied
    /// (mSendSize 10000); the second would reach 18000, so it stays queued for the next call from
    /// OnSend.
    /// </summary>
    private void CallSend()
    {
        lock (this) {
            if (null == mSocket) {
                Debug.LogWarning("Socket为空");
                return;
            }

            // OnSend calls CallSend when the current send finishes, and that call picks up
            // whatever was queued in the meantime.
            if (mSending) {
                Debug.Log("Socket正在发送数据,直接返回,剩余数据字节数: " + mSendSize);
            
                return;
            }

            // Leftover bytes from a partial send stay at the front of the buffer, and new messages
            // are appended after them.
            if (mSendSize > 0)
            {
                Debug.Log("socket没有发送，但发送缓冲区剩余数据字节数: " + mSendSize);
            }

            // 将消息内容拷贝到发送缓冲区
            byte[] data = null;
            while (mSendQueue.Count > 0) {
                data = mSendQueue[0];
                // The buffer grows only when it is empty. For example, a 20000-byte message gets a
                // 20000-byte buffer and waits behind any leftover bytes instead; the larger buffer
                // is kept for later sends.
                if (0 == mSendSize && data.Length > mSendBuffer.Length) {
                    mSendBuffer = new byte[data.Length];
                }
                if (data.Length + mSendSize > mSendBuffer.Length) {
                    break;
                }

                mSendQueue.RemoveAt(0);
                Array.Copy(data, 0, mSendBuffer, mSendSize, data.Length);
                mSendSize += data.Length;
            }

            // 开始发送数据
            if (mSendSize > 0) {
                // Set before BeginSend because OnSend may run as soon as the send is posted.
                mSending = true;
                try {
                    mSocket.BeginSend(mSendBuffer, 0, mSendSize, SocketFlags.None, OnSend, this);
                }
                catch (Exception ex) {
                    Debug.LogException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Appends the received bytes at the end of mRecvStream and rewinds to 0, so the handler sees
    /// all data it has not consumed, starting from the beginning.
    /// </summary>
    private void OnReceive(IAsyncResult asyncResult)
    {
        try {
            lock (this) {
                if (null == mSocket) {
                    return;
                }

                int size = mSocket.EndReceive(asyncResult);             
                if (mIsEditor)
                {
                    Debug.Log("接收数据，size: " + size);
                }

                // A zero-byte receive means the peer has closed its side of the TCP connection.
                if (0 == size) {
                    Debug.LogWarning("Socket接收数据长度为零，主动关闭网络");
                    Close();
                    return;
                }

                mTotalRecvBytes += size;

                // Seeking to the end is needed because the handler may have left the position
                // anywhere in the stream.
                mRecvStream.Seek(mRecvStream.Length, SeekOrigin.Begin);
                mRecvStream.Write(mRecvBuffer, 0, size);
                mRecvStream.Seek(0, SeekOrigin.Begin);
            }
        }
        catch (SocketException e) {
            Close();
            Debug.LogException(e);
            return;
        }

        // Decoding runs outside the lock, before the next receive is posted. A Close from another
        // thread meanwhile disposes the stream: nothing is left to decode or receive.
        try {
            DecodeData();
        }
        catch (ObjectDisposedException) {
            return;
        }
        CallReceive();
    }

    /// <summary>
    /// Handles partial sends. For example, with mSendSize 10000 and size 6000, the remaining 4000
    /// bytes move to index 0 and mSendSize becomes 4000; CallSend then appends queued messages
    /// after them and sends again.
    /// </summary>
    private void OnSend(IAsyncResult asyncResult)
    {
        try {
            lock (this) {
                if (null == mSocket) {
                    return;
                }

                int size = mSocket.EndSend(asyncResult);
                if (0 == size) {
                    Debug.LogWarning("Socket发送数据长度为零，主动关闭网络");
                    Close();
                    return;
                }
                // Cleared before the closing CallSend so that call can start the next send.
                mSending = false;

                if (mIsEditor)
                {
                    Debug.LogFormat("AsyncSocket::OnSend, size: {0}, mSendSize: {1}", size, mSendSize);
                }

                if (size < mSendSize)
                {
                    
                    Array.Copy(mSendBuffer, size, mSendBuffer, 0, mSendSize - size);
                    mSendSize -= size;
                }
                else {
                    mSendSize = 0;
                }
            }
        }
        catch (SocketException e) {
            Debug.LogException(e);
            Close();
            return;
        }

        CallSend();
    }


    /// <summary>
    /// Unlike the connect callback, the handler is called directly on the thread that completed the
    /// receive, and it is called repeatedly on the same stream until it returns false.
    /// </summary>
    private void DecodeData()
    {
        while (mOnRecv(mRecvStream));
    }
}
