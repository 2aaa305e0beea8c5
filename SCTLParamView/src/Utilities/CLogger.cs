using System;
using System.Collections.Generic;

namespace Utilities
{
    public class LogMessage
    {
        public      eErrorType  m_type;
        public      string      m_msg;

        public LogMessage(eErrorType type, string msg)
        {
            m_type = type;
            m_msg = msg;
        }
    }

    //
    // this class queues log messages for the application
    //
    public class CLogger
    {
        /// <summary>
        /// One lock guards the shared queue, so messages can be logged from any thread while
        /// another dequeues them.
        /// </summary>
        private static object               s_messageQueueLock;
        private static Queue<LogMessage>    s_messageQueue;

        static CLogger()
        {
            s_messageQueue = new Queue<LogMessage>();
            s_messageQueueLock = new object();
        }

        //
        // used to enque a message to the logging queue.
        // will be dequeued in the application and a window created for the messaage.
        // 
        private static void enqueMessage(LogMessage message)
        {
            lock (s_messageQueueLock)
            {
                s_messageQueue.Enqueue(message);
            }                    
        }

        //
        // this is used to dequeue the next message, if any,
        // for display in a message window.
        public static LogMessage dequeNextMessage()
        {
            // Returns null when the queue is empty. Messages come out in the order they were
            // logged.
            LogMessage message = null;
            lock (s_messageQueueLock)
            {
                try
                {
                    if (s_messageQueue.Count > 0)
                    {
                        message = s_messageQueue.Dequeue();
                    }
                }
                catch(Exception)
                {}
            }

            return message;
        }

        public static void logMessageExt(eErrorType type, string msg)
        {
           enqueMessage(new LogMessage(type, msg));
        }

    }
}
