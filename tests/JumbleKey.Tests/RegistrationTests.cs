/*
 * Opens the registration dialog with no saved registration present. It checks the complimentary
 * defaults, that the icon is set and the process button is hidden, and that nothing is written to
 * disk. Any registration already saved is moved aside first and moved back afterwards.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BriviZo;
using Xunit;

namespace JumbleKey.Tests
{
    public class RegistrationTests
    {
        // Where frmReg saves details that pass its check (with MONO_IOMAP=all, as the README runs it).
        private static readonly string SavedRegistration = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "JK", "JK");

        [Fact]
        public void OpensComplimentaryAndSavesNothingOnAFirstStart()
        {
            // Any saved registration is moved here, so the dialog sees a first start.
            string kept = SavedRegistration + ".kept";
            if (File.Exists(SavedRegistration))
                File.Move(SavedRegistration, kept);
            try
            {
                using (frmReg reg = new frmReg())
                {
                    reg.Show();
                    Assert.NotNull(reg.Icon);
                    Assert.Equal("Complimentary", reg.Controls.Find("txtFname", true)[0].Text);
                    Assert.Equal("Complimentary version", reg.Controls.Find("lblThanks", true)[0].Text);
                    Assert.False(reg.Controls.Find("cmdProcessRegInfo", true)[0].Visible);
                }
                // Checked after the using block, so neither opening nor disposing the dialog may
                // write the file.
                Assert.False(File.Exists(SavedRegistration));
            }
            finally
            {
                // The file is moved back only if it was moved aside, so a first-start machine is
                // left without one.
                if (File.Exists(kept))
                    File.Move(kept, SavedRegistration);
            }
        }
    }
}
