// A game's use of KLP, in short: connect, log in, send one request of each kind once the login is
// complete, pause and resume, print every event, and close gracefully once the answers are in and
// Enter is pressed (or standard input is closed). It exits on Disconnected.
using System;
using System.Collections.Generic;
using System.Threading;
using KLP;

namespace Client
{
    public static class Program
    {
        /// <summary>
        /// Shared by Main and OnEvent; both run on the main thread, because Update calls the
        /// handlers there.
        /// </summary>
        private static KLPClient client = new KLPClient();
        /// <summary>
        /// Empty until the first NtfLoginComplete, and then holds the nine requests that were sent,
        /// so a count above zero means the batch went out.
        /// </summary>
        private static List<IMessage> requests = new List<IMessage>();
        /// <summary>
        /// Counts only AnsMessage events. AnsLogin never reaches the game because MessageHandler
        /// diverts it, so the login answer is not counted here.
        /// </summary>
        private static int answers;
        /// <summary>
        /// Set by OnEvent on Disconnected or ErrorConnect. It is the only way the main loop ends.
        /// </summary>
        private static bool disconnected;
        /// <summary>
        /// Written by the input thread and polled by the loop.
        /// </summary>
        private static bool enterPressed;

        public static void Main(string[] args)
        {
            client.AddEventHandler(OnEvent);
            // Expects the host as args[0] and the port as args[1]. A missing argument or a port
            // that is not a number throws before anything is sent.
            client.Connect(new string[] { args[0] }, int.Parse(args[1]));
            client.Send(new ReqLogin { Key = 100, SSN = 12345, MemberInfo = new byte[] { 1, 2, 3 } });

            // Console.ReadLine returns null when standard input is closed, so a closed input
            // counts as Enter. As a background thread it does not keep the process alive after
            // Main returns.
            Thread input = new Thread(delegate() { Console.ReadLine(); enterPressed = true; });
            input.IsBackground = true;
            input.Start();

            bool closing = false;
            while (!disconnected)
            {
                client.Update();
                // The requests.Count > 0 test stops a close before login, when answers and the
                // count would both be 0. With nine requests, the close waits until answers reaches
                // 9 and Enter is pressed, and closing makes Close run only once.
                if (!closing && requests.Count > 0 && answers == requests.Count && enterPressed)
                {
                    // A graceful close lets SafelyGetMessage hand out what is still queued before
                    // it returns null.
                    client.Close(true);
                    closing = true;
                }
                // About 60 updates a second.
                Thread.Sleep(16);
            }
        }

        private static void OnEvent(object sender, KLPEvent e)
        {
            // For events other than Recv, Data is the end point or an exception, not a message.
            IMessage message = e.Data as IMessage;
            if (message == null)
            {
                Console.WriteLine(e.Type + " " + e.Data);
                // The |= keeps the flag set once any ending event has been seen.
                disconnected |= e.Type == KLPEventType.Disconnected || e.Type == KLPEventType.ErrorConnect;
                return;
            }

            string text = e.Type + " " + message.GetType().Name + " key " + (int)message.Key;
            if (message is AnsMessage)
            {
                text += " " + ((AnsMessage)message).MessageType;
                answers++;
            }
            if (message is NtfNotice)
            {
                text += " " + ((NtfNotice)message).NoticeMessage;
            }
            Console.WriteLine(text);

            // The empty-list test keeps a later NtfLoginComplete, for example after Auth logs in
            // again on a reconnect, from sending the batch twice.
            if (message is NtfLoginComplete && requests.Count == 0)
            {
                SendRequests();
            }
        }

        private static void SendRequests()
        {
            // Keys 1 to 9 are distinct, so each printed answer can be matched to its request by
            // key.
            requests.Add(new ReqCreateAndJoinRoom { Key = 1, CategoryID = 7, RoomOption = new byte[] { 4 }, UserInfo = new byte[] { 5 } });
            requests.Add(new ReqJoinRoom { Key = 2, RoomID = 900000000001L, UserInfo = new byte[] { 6 } });
            requests.Add(new ReqRandomJoinRoom { Key = 3, CategoryID = 7, SearchCondition = "level>10", AutoCreate = false });
            requests.Add(new ReqLeaveRoom { Key = 4 });
            requests.Add(new ReqCategoryList { Key = 5 });
            requests.Add(new ReqSearchRoom { Key = 6, MaxRoomCount = 20, CategoryID = 7, SearchCondition = "open" });
            requests.Add(new ReqAddFriends { Key = 7, Gsns = new List<GSN> { 1001L, 1002L } });
            requests.Add(new ReqFriendLocations { Key = 8 });
            requests.Add(new ReqBribevelBusinessContents { Key = 9, URL = "/shop/items", BusineesContentsMessage = new byte[] { 7, 8 } });
            foreach (IMessage request in requests)
            {
                client.Send(request);
            }
            // Pause and Resume go through PauseResumeSender, not through the requests list, so
            // they play no part in the answer count.
            client.Pause(30.0);
            client.Resume();
        }
    }
}
