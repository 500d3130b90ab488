/*
 * Managed copies of the Simple MAPI message, recipient and file descriptor structures. Sequential
 * layout and ANSI strings let them be marshalled to the native MAPI calls, with strings passed as
 * char pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace Lyrics
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    class MapiMessage
    {
        public int reserved;
        public string subject;
        public string noteText;
        public string messageType;
        public string dateReceived;
        public string conversationID;
        public int flags;
        /// <summary>
        /// The originator, recips and files fields point to unmanaged descriptor arrays; recipCount
        /// and fileCount give their lengths.
        /// </summary>
        public IntPtr originator;
        public int recipCount;
        public IntPtr recips;
        public int fileCount;
        public IntPtr files;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    class MapiRecipDesc
    {
        public int reserved;
        /// <summary>
        /// MAPI recipient class: 1 is To and 2 is CC.
        /// </summary>
        public int recipClass;
        public string name;
        public string address;
        public int eIDSize;
        public IntPtr entryID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    class MapiFileDesc
    {
        public int reserved;
        public int flags;
        public int position;
        public string path;
        public string name;
        public IntPtr type;
    }
}
