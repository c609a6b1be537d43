/*
 * Keeps display items in a bounded first-in, first-out buffer until consumers take them, and once
 * 10000 items are held each push drops the oldest. The buffer is one shared instance, created on
 * first request. ShowItem wraps either a plain text message with a given type or a user message
 * whose runtime class picks the type. Items built this way are numbered from a static counter, and
 * their three per-mode timestamps start at -1. SignInItem pairs a sign-in response with its
 * sign-in message.
 */
using System;
using System.Collections.Generic;
using Calabash.Platform.Model;
using DanmuPro.OtherModule.SignIn;
using Calabash.Business.Score.Response;

namespace DanmuPro.Distribute
{

    public class DanmuPool
    {
        private static DanmuPool danmuPool;
        /// <summary>
        /// Creates the pool on the first call; every later call returns that same object.
        /// </summary>
        public static DanmuPool Instance()
        {
            if (danmuPool == null)
            {
                danmuPool = new DanmuPool();
            }
            return danmuPool;
        }
        int maxCount = 10000;
        private Queue<ShowItem> danmuQueue = new Queue<ShowItem>();
        private DanmuPool() { }
        public void Push(ShowItem danmu)
        {
            // When 10000 items are held, the oldest is dequeued before the new one is added, so
            // Count stays at 10000.
            if (danmuQueue.Count >= maxCount)
            {
                danmuQueue.Dequeue();
            }
            danmuQueue.Enqueue(danmu);
        }

        /// <summary>
        /// Removes and returns the oldest item, or returns null when empty instead of letting Queue
        /// throw.
        /// </summary>
        public ShowItem Pull()
        {
            if (danmuQueue.Count == 0)
            {
                return null;
            }
            return danmuQueue.Dequeue();
        }

        /// <summary>
        /// Like Pull but leaves the item in place; also null when empty.
        /// </summary>
        public ShowItem Peek()
        {
            if (danmuQueue.Count == 0)
            {
                return null;
            }
            return danmuQueue.Peek();
        }

        public int Count
        {
            get
            {
                return danmuQueue.Count;
            }
        }
    }

    public class ShowItem
    {
        public enum Type
        {
            Report,
            Error,
            Warning,
            Chat,
            Gift,
            Join,
            Follow,
            SignIn,
            Notice,
            // The displays read the information type (set as Report) under these names.
            Normal = Report,
            System = Report,
            Text = Report,
            Info = Report,
        }

        /// <summary>
        /// Shared by all items: each non-default constructor increments it and stores the result as
        /// index, so the first item gets 1 and the second gets 2.
        /// </summary>
        private static long count = 0;
        public long index = 0;
        public Type type = Type.Report;
        public UserDanmu danmu;
        public String message;
        public String signInMessage;
        /// <summary>
        /// Leaves index at 0 and the timestamps at their field default of 0 rather than -1.
        /// </summary>
        public ShowItem() { }
        public ShowItem(String s, Type type)
        {
            count++;
            this.index = count;
            this.message = s;
            this.type = type;
            this.showTimeStampDesktopMode = -1;
            this.showTimeStampOBSMode = -1;
            this.showTimeStampFullScreenMode = -1;
        }

        public ShowItem(UserDanmu danmu)
        {
            count++;
            this.index = count;
            this.message = "";
            this.danmu = danmu;
            // Tested in order; any other message class, or null, yields Type.Error.
            if (danmu is ChatMessage)
            {
                type = Type.Chat;
            }
            else if (danmu is SendGiftMessage)
            {
                type = Type.Gift;
            }
            else if (danmu is JoinRoomMessage)
            {
                type = Type.Join;
            }
            else if (danmu is FollowMessage)
            {
                type = Type.Follow;
            }
            else
            {
                type = Type.Error;
            }
            this.showTimeStampDesktopMode = -1;
            this.showTimeStampOBSMode = -1;
            this.showTimeStampFullScreenMode = -1;
        }

        public long showTimeStampDesktopMode = 0;
        public long showTimeStampOBSMode = 0;
        public long showTimeStampFullScreenMode = 0;
        public bool isDesktopModeRead;
        public bool isOBSModeRead;
        public bool isFullScreenModeRead;
    }

    public class SignInItem
    {
        public SignInResponse SignInResponse;
        public SignInDanmu SignInDanmu;
    }
}
