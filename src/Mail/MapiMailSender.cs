/*
 * Collects recipients and attachment paths and sends them as one message through the Simple MAPI
 * call MAPISendMail. SendMessage packs both lists into unmanaged arrays and calls MAPI with or
 * without the compose window. It shows a message box for return codes above 1, then frees the
 * arrays and clears both lists and the stored code. Each send therefore uses up what was added
 * before it, so recipients and attachments must be added again for the next message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;

namespace Mail
{
    class MapiMailSender
    {
        /// <summary>
        /// These flags are ORed into MAPISendMail's flags argument: MapiLogonUi lets MAPI prompt
        /// for a logon, and MapiDialog shows the compose window.
        /// </summary>
        private const int MapiLogonUi = 1;
        private const int MapiDialog = 8;
        /// <summary>
        /// An attachment list longer than this is not truncated: the message is sent with no
        /// attachments at all.
        /// </summary>
        private const int MaxAttachments = 20;
        /// <summary>
        /// The array is indexed directly by the MAPI return code. GetLastErrorMessage reads it for
        /// codes 0 through 26, so it must keep exactly 27 entries in code order.
        /// </summary>
        readonly string[] errorMessages = {
			StringDecoder.DecodeBase64Text("") ,
			StringDecoder.DecodeBase64Text("VQBzAGUAcgAgAGEAYgBvAHIAdAAgAFsAMQBdAA==") ,
			StringDecoder.DecodeBase64Text("RwBlAG4AZQByAGEAbAAgAE0AQQBQAEkAIABmAGEAaQBsAHUAcgBlACAAWwAyAF0A") ,
			StringDecoder.DecodeBase64Text("TQBBAFAASQAgAGwAbwBnAGkAbgAgAGYAYQBpAGwAdQByAGUAIABbADMAXQA=") ,
			StringDecoder.DecodeBase64Text("RABpAHMAawAgAGYAdQBsAGwAIABbADQAXQA=") ,
			"" ,
			"" ,
			StringDecoder.DecodeBase64Text("LQB1AG4AawBuAG8AdwBuAC0AIABbADcAXQA=") ,
			StringDecoder.DecodeBase64Text("VABvAG8AIABtAGEAbgB5ACAAcwBlAHMAcwBpAG8AbgBzACAAWwA4AF0A") ,
			"" ,
			"" ,
			"" ,
			StringDecoder.DecodeBase64Text("QQB0AHQAYQBjAGgAbQBlAG4AdAAgAG8AcABlAG4AIABmAGEAaQBsAHUAcgBlACAAWwAxADIAXQA=") ,
			"" ,
			"" ,
			StringDecoder.DecodeBase64Text("QgBhAGQAIAByAGUAYwBpAHAAaQBlAG4AdAAgAHQAeQBwAGUAIABbADEANQBdAA==") ,
			"" ,
			StringDecoder.DecodeBase64Text("SQBuAHYAYQBsAGkAZAAgAG0AZQBzAHMAYQBnAGUAIABbADEANwBdAA==") ,
			"" ,
			StringDecoder.DecodeBase64Text("SQBuAHYAYQBsAGkAZAAgAHMAZQBzAHMAaQBvAG4AIABbADEAOQBdAA==") ,
			StringDecoder.DecodeBase64Text("VAB5AHAAZQAgAG4AbwB0ACAAcwB1AHAAcABvAHIAdABlAGQAIABbADIAMABdAA==") ,
			"" ,
			StringDecoder.DecodeBase64Text("TQBlAHMAcwBhAGcAZQAgAGkAbgAgAHUAcwBlACAAWwAyADIAXQA=") ,
			"" ,
			"" ,
			StringDecoder.DecodeBase64Text("SQBuAHYAYQBsAGkAZAAgAHIAZQBjAGkAcABpAGUAbgB0AHMAIABbADIANQBdAA==") ,
			""
		};

        [DllImport("MAPI32.DLL")]
        static extern int MAPISendMail(IntPtr sess, IntPtr hwnd, Lyrics.MapiMessage message, int flg, int rsv);

        /// <summary>
        /// These are the pending recipients and attachment paths, and both are cleared after every
        /// send, whether it succeeds or fails.
        /// </summary>
        List<Lyrics.MapiRecipDesc> recipients = new List<Lyrics.MapiRecipDesc>();
        List<string> attachments = new List<string>();
        /// <summary>
        /// Holds the last MAPISendMail return code, and Cleanup resets it to 0 before SendMessage
        /// returns.
        /// </summary>
        int lastError;

        /// <summary>
        /// Behaves the same as AddToRecipient, and it always returns true because nothing is
        /// validated.
        /// </summary>
        public bool AddRecipient(string address)
        {
            return AddRecipientOfType(address, RecipientType.To);
        }

        public bool AddToRecipient(string address)
        {
            return AddRecipientOfType(address, RecipientType.To);
        }

        public bool AddCcRecipient(string address)
        {
            return AddRecipientOfType(address, RecipientType.Cc);
        }

        public void AddAttachment(string filepath)
        {
            attachments.Add(filepath);
        }
        
        /// <summary>
        /// Shows the MAPI compose window so the user can edit or cancel, and returns the raw MAPI
        /// code, where 0 means success.
        /// </summary>
        public int SendMailWithDialog(string subject, string body)
        {
            return SendMessage(subject, body, MapiLogonUi | MapiDialog);
        }

        public int SendMail(string subject, string body)
        {
            return SendMessage(subject, body, MapiLogonUi);
        }

        int SendMessage(string subject, string body, int flg)
        {
            Lyrics.MapiMessage objMapiMessage = new Lyrics.MapiMessage();
            objMapiMessage.subject = subject;
            objMapiMessage.noteText = body;
            // The out arguments write the counts straight into the message fields, so each pointer
            // always travels with its matching count.
            objMapiMessage.recips = GetRecipients(out objMapiMessage.recipCount);
            objMapiMessage.files = GetAttachments(out objMapiMessage.fileCount);

            lastError = MAPISendMail(IntPtr.Zero, IntPtr.Zero, objMapiMessage, flg, 0);
            
            // Codes 0 and 1 (success and user abort in Simple MAPI) stay silent. The message box
            // must come before Cleanup, which would otherwise have zeroed lastError.
            if (lastError > 1) MessageBox.Show(StringDecoder.DecodeBase64Text("TQBBAFAASQBTAGUAbgBkAE0AYQBpAGwAIABmAGEAaQBsAGUAZAAhACAA") + GetLastErrorMessage(), StringDecoder.DecodeBase64Text("TQBBAFAASQBTAGUAbgBkAE0AYQBpAGwA"));

            // The code is copied first because Cleanup sets lastError to 0.
            int error = lastError;
            Cleanup(ref objMapiMessage);
            return error;
        }

        /// <summary>
        /// Only recipClass and name are set, and the address string is stored as the name.
        /// </summary>
        bool AddRecipientOfType(string address, RecipientType iRecipClass)
        {
            Lyrics.MapiRecipDesc recip = new Lyrics.MapiRecipDesc();

            recip.recipClass = (int)iRecipClass;
            recip.name = address;

            recipients.Add(recip);

            return true;
        }

        /// <summary>
        /// Marshals every recipient into one contiguous unmanaged block, iSize bytes apart. With 3
        /// recipients of size S the block is 3*S bytes, with entries at offsets 0, S and 2S. An
        /// empty list gives a zero pointer and a count of 0. Cleanup frees the block.
        /// </summary>
        IntPtr GetRecipients(out int iCount)
        {
            iCount = 0;
            if (recipients.Count == 0)
                return IntPtr.Zero;

            int iSize = Marshal.SizeOf(typeof(Lyrics.MapiRecipDesc));
            IntPtr ptrIntPtr = Marshal.AllocHGlobal(recipients.Count * iSize);

            // The address is stepped as a long so the arithmetic holds for both 32-bit and 64-bit
            // pointers.
            long ptr = (long)ptrIntPtr;
            foreach (Lyrics.MapiRecipDesc recip in recipients)
            {
                // fDeleteOld is false because freshly allocated memory holds no earlier structure
                // to free.
                Marshal.StructureToPtr(recip, (IntPtr)ptr, false);
                ptr += iSize;
            }

            iCount = recipients.Count;
            return ptrIntPtr;
        }

        /// <summary>
        /// Uses the same layout as GetRecipients, but returns a zero pointer and a count of 0 when
        /// there are no attachments or more than MaxAttachments, so 21 files are all dropped.
        /// </summary>
        IntPtr GetAttachments(out int iCount)
        {
            iCount = 0;
            if (attachments == null)
                return IntPtr.Zero;

            if ((attachments.Count <= 0) || (attachments.Count > MaxAttachments))
                return IntPtr.Zero;

            int iSize = Marshal.SizeOf(typeof(Lyrics.MapiFileDesc));
            IntPtr ptrIntPtr = Marshal.AllocHGlobal(attachments.Count * iSize);
            // A position of -1 tells Simple MAPI not to place the attachment inside the body text.
            // One struct instance is reused, and only name and path change per file.
            Lyrics.MapiFileDesc fileDesc = new Lyrics.MapiFileDesc
                                       {
                                           position = -1
                                       };

            long ptr = (long)ptrIntPtr;
            foreach (string strAttachment in attachments)
            {
                // name is the bare file name shown to the recipient, while path is the full
                // location MAPI reads the file from.
                fileDesc.name = Path.GetFileName(strAttachment);
                fileDesc.path = strAttachment;
                Marshal.StructureToPtr(fileDesc, (IntPtr)ptr, false);
                ptr += iSize;
            }

            iCount = attachments.Count;
            return ptrIntPtr;
        }

        /// <summary>
        /// DestroyStructure releases the strings that StructureToPtr allocated inside each entry,
        /// and FreeHGlobal then releases the block itself. Freeing only the block would leave those
        /// strings allocated. The stored counts bound each loop.
        /// </summary>
        void Cleanup(ref Lyrics.MapiMessage mapiMessage)
        {
            int size = Marshal.SizeOf(typeof(Lyrics.MapiRecipDesc));
            long ptr = 0;

            if (mapiMessage.recips != IntPtr.Zero)
            {
                ptr = (long)mapiMessage.recips;
                for (int i = 0; i < mapiMessage.recipCount; i++)
                {
                    Marshal.DestroyStructure((IntPtr)ptr, typeof(Lyrics.MapiRecipDesc));
                    ptr += size;
                }
                Marshal.FreeHGlobal(mapiMessage.recips);
            }

            if (mapiMessage.files != IntPtr.Zero)
            {
                size = Marshal.SizeOf(typeof(Lyrics.MapiFileDesc));
                ptr = (long)mapiMessage.files;
                for (int i = 0; i < mapiMessage.fileCount; i++)
                {
                    Marshal.DestroyStructure((IntPtr)ptr, typeof(Lyrics.MapiFileDesc));
                    ptr += size;
                }
                Marshal.FreeHGlobal(mapiMessage.files);
            }

            recipients.Clear();
            attachments.Clear();
            lastError = 0;
        }

        public string GetLastErrorMessage()
        {
            // Codes up to 26 come from the table, and larger codes are formatted with their
            // number.
            if (lastError <= 26) return errorMessages[lastError];
            return StringDecoder.DecodeBase64Text("TQBBAFAASQAgAGUAcgByAG8AcgAgAFsA") + lastError + StringDecoder.DecodeBase64Text("XQA=");
        }

        /// <summary>
        /// Values are cast straight into recipClass, so they must match the Simple MAPI recipient
        /// class numbers.
        /// </summary>
        enum RecipientType
        {
            Originator = 0,
            To = 1,
            Cc = 2,
            Bcc = 3
        }
    }
}
