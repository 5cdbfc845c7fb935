/*
 * Keeps one named-pipe client to the service and moves whole frames over it with
 * Ups_Service.ServiceAdapter's ReadFrame and WriteFrame. Init connects and starts a background
 * thread that queues each incoming frame. Read takes frames from that queue without waiting, and
 * Send writes one frame under a lock. _connected drops when reading ends or a write fails, and
 * Close also discards unread frames.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Threading;

namespace garmeLin
{
    /// <summary>
    /// The agent's end of the channel to the service: the pipe and frames of Ups_Service.ServiceAdapter,
    /// whose ResponseInit and ResponseCmd are InitAns and CmdAns here.
    /// </summary>
    public static class ServiceAdapter
    {
        /// <summary>
        /// These are the numbers carried in each frame. ReadThread casts a received number straight
        /// to this enum, so an unknown code arrives as an unnamed value.
        /// </summary>
        public enum Commands
        {
            None = 0,
            Init = 1,
            Req = 2,
            Cmd = 3,
            InitAns = 4,
            ReqAns = 5,
            CmdAns = 6,
            Stop = 7
        }

        static NamedPipeClientStream _pipe = null;
        static volatile bool _connected = false;
        static readonly object _writeLocker = new object();
        static readonly ConcurrentQueue<KeyValuePair<Commands, string>> _answers = new ConcurrentQueue<KeyValuePair<Commands, string>>();

        // stays true until what arrived before the service closed (its Stop) has been read
        public static bool isConnected
        {
            get { return _connected || !_answers.IsEmpty; }
        }

        // connects to the service; isConnected tells whether it worked
        public static void Init()
        {
            // Drops any earlier pipe and its unread frames first, so a reconnect starts with an
            // empty queue.
            Close();
            NamedPipeClientStream pipe = new NamedPipeClientStream(".", Ups_Service.ServiceAdapter.PipeName, PipeDirection.InOut);
            try
            {
                // Waits up to 1000 ms for the service's end of the pipe; on any failure, _pipe
                // stays null and _connected stays false.
                pipe.Connect(1000);
            }
            catch (Exception)
            {
                // the service is not running: the caller tries again later
                pipe.Dispose();
                return;
            }
            _pipe = pipe;
            _connected = true;
            // The thread is given this pipe object rather than the field, so it keeps reading the
            // pipe it was started for.
            new Thread(() => ReadThread(pipe)) { IsBackground = true }.Start();
        }

        static void ReadThread(NamedPipeClientStream pipe)
        {
            try
            {
                int cmd;
                string text;
                while (Ups_Service.ServiceAdapter.ReadFrame(pipe, out cmd, out text))
                {
                    _answers.Enqueue(new KeyValuePair<Commands, string>((Commands)cmd, text));
                }
            }
            catch (Exception ex)
            {
                Log.debugError(ex, "ServiceAdapter.ReadThread");
            }
            // Only the current pipe may mark the link as lost. A thread whose pipe was replaced by
            // a later Init ends without touching the new connection.
            if (_pipe == pipe)
                _connected = false;
        }

        public static void Send(Commands cmd, string text = null)
        {
            // The field is copied once, so a concurrent Close cannot set it to null between the
            // check and the write.
            NamedPipeClientStream pipe = _pipe;
            if (pipe == null || !_connected)
                return;
            try
            {
                // The lock stops frames sent from two threads from interleaving in the pipe.
                lock (_writeLocker)
                {
                    Ups_Service.ServiceAdapter.WriteFrame(pipe, (int)cmd, text);
                }
            }
            catch (Exception ex)
            {
                // A failed write marks the link as lost; callers see this through isConnected.
                _connected = false;
                Log.debugError(ex, "ServiceAdapter.Send");
            }
        }

        public static bool Read(out Commands cmd, out string text)
        {
            KeyValuePair<Commands, string> received;
            // Never blocks: with an empty queue it returns false, with cmd set to None and text to
            // null.
            bool got = _answers.TryDequeue(out received);
            cmd = got ? received.Key : Commands.None;
            text = received.Value;
            return got;
        }

        public static void Close()
        {
            // Cleared before the pipe is disposed, so a concurrent Send stops using the pipe.
            _connected = false;
            NamedPipeClientStream pipe = _pipe;
            _pipe = null;
            if (pipe != null)
                pipe.Dispose();
            KeyValuePair<Commands, string> dropped;
            // Discarding the queue also makes isConnected false.
            while (_answers.TryDequeue(out dropped))
            {
            }
        }
    }
}
