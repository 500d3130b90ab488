using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mail;
using Xunit;

// WinForms under Mono takes one thread at a time, so the tests that open forms run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lyrics.Tests
{
    // Runs against the MAPI32 stand-in (stubs/mapi32.c), which writes each message to $MAPI_OUTBOX.
    public class MailTests
    {
        [Fact]
        public void SendMailHandsSubjectBodyRecipientsAndAttachmentToMapi()
        {
            string outbox = Path.GetTempFileName();
            string attachment = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("MAPI_OUTBOX", outbox);
            MapiMailSender sender = new MapiMailSender();
            sender.AddToRecipient("to@example.org");
            sender.AddCcRecipient("cc@example.org");
            sender.AddAttachment(attachment);

            Assert.Equal(0, sender.SendMail("Kettle Song", "Put the kettle on"));

            string[] lines = File.ReadAllLines(outbox);
            Assert.Contains("subject: Kettle Song", lines);
            Assert.Contains("body: Put the kettle on", lines);
            Assert.Contains("recipient: 1 to@example.org", lines);
            Assert.Contains("recipient: 2 cc@example.org", lines);
            Assert.Contains("attachment: " + Path.GetFileName(attachment) + " " + attachment, lines);

            // The recipients went with the sent message, so the next one is refused; its error box is closed here.
            Timer closer = new Timer { Interval = 200 };
            closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().ToList().ForEach(f => f.Close());
            closer.Start();
            Assert.Equal(25, sender.SendMail("Kettle Song", "Put the kettle on"));
            closer.Stop();
        }
    }
}
