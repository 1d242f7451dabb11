/*
 * Checks the docking panel. Contents shown as documents, docked panes or floating windows change
 * DockManager.ActiveDocument and Contents as they are closed, hidden or cleared. A layout saved
 * with SaveAsXml is rebuilt by LoadFromXml, whose callback turns each saved persist string into a
 * content or skips it by returning null. NewDockManager gives each test a filled, shown host form,
 * and a last test checks the required-input colouring of InputTextBox.
 */
using System.IO;
using System.Windows.Forms;
using TelreTia.Common.UIControls;
using Xunit;

namespace TelreTia.Tests
{
    public class DockManagerTests
    {
        /// <summary>
        /// An empty Content subclass; on restore the callback is asked for it by the string Pad.
        /// </summary>
        private class Pad : Content
        {
        }

        /// <summary>
        /// The manager fills the host, and the host is shown before the manager is returned.
        /// </summary>
        private static DockManager NewDockManager(Form host)
        {
            DockManager manager = new DockManager { Dock = DockStyle.Fill };
            host.Controls.Add(manager);
            host.Show();
            return manager;
        }

        [Fact]
        public void DocumentsHidingAndClosing()
        {
            using (Form host = new Form())
            {
                DockManager manager = NewDockManager(host);
                int changes = 0;
                manager.ActiveDocumentChanged += delegate { changes++; };

                Pad first = new Pad { Text = "First" };
                first.Show(manager);
                Assert.Same(first, manager.ActiveDocument);
                Assert.Equal(DockState.Document, first.VisibleState);
                Pad second = new Pad { Text = "Second", HideOnClose = true };
                second.Show(manager);
                Assert.Same(second, manager.ActiveDocument);
                Assert.Equal(2, changes);

                // With HideOnClose, Close only hides: the content stays in Contents and the
                // previous document becomes active again.
                second.Close();
                Assert.Equal(DockState.Hidden, second.VisibleState);
                Assert.Equal(2, manager.Contents.Count);
                Assert.Same(first, manager.ActiveDocument);

                // Show without a manager brings the hidden content back as the active document.
                second.Show();
                Assert.Equal(DockState.Document, second.VisibleState);
                Assert.Same(second, manager.ActiveDocument);

                // Without HideOnClose, Close removes the content from Contents and disposes it.
                first.Close();
                Assert.Equal(1, manager.Contents.Count);
                Assert.True(first.IsDisposed);

                Pad docked = new Pad();
                // A pane docked at the bottom is not a top-level window and does not take over
                // ActiveDocument.
                docked.Show(manager, DockState.DockBottom);
                Assert.Null(docked.TopLevel ? docked : null);
                Assert.Same(second, manager.ActiveDocument);

                // Clear empties Contents and the active document but disposes only contents
                // without HideOnClose: second survives, docked is disposed.
                manager.Clear();
                Assert.Equal(0, manager.Contents.Count);
                Assert.Null(manager.ActiveDocument);
                Assert.False(second.IsDisposed);
                Assert.True(docked.IsDisposed);
            }
        }

        [Fact]
        public void LayoutIsSavedAndRestored()
        {
            // A temporary file carries the saved layout from the first host to the second and is
            // deleted at the end.
            string file = Path.GetTempFileName();
            using (Form host = new Form())
            {
                DockManager manager = NewDockManager(host);
                new Pad { Text = "Orders" }.Show(manager);
                new Pad { Text = "Scales", HideOnClose = true }.Show(manager, DockState.DockBottom);
                Pad settings = new Pad { Text = "Settings", HideOnClose = true };
                // Float makes the content its own top-level window; closing it afterwards saves it
                // in the Hidden state.
                settings.Show(manager, DockState.Float);
                Assert.True(settings.TopLevel);
                settings.Close();
                manager.SaveAsXml(file);
            }

            using (Form host = new Form())
            {
                DockManager manager = NewDockManager(host);
                System.Collections.Generic.List<string> asked = new System.Collections.Generic.List<string>();
                manager.LoadFromXml(file, delegate (string persistString)
                {
                    asked.Add(persistString);
                    // Returning null for the first persist string, the Orders document's, skips
                    // that content; the later ones get new Pads.
                    return asked.Count == 1 ? null : new Pad { Text = "Restored" + asked.Count };
                });
                Assert.Equal(new[] { "Pad", "Pad", "Pad" }, asked.ToArray());
                // Three persist strings were asked for and one was skipped, so two contents remain
                // in saved order and no document is active.
                Assert.Equal(2, manager.Contents.Count);
                Assert.Equal(DockState.DockBottom, ((Content)manager.Contents[0]).VisibleState);
                Assert.Equal(DockState.Hidden, ((Content)manager.Contents[1]).VisibleState);
                Assert.Null(manager.ActiveDocument);

                // The same XML is re-encoded as UTF-16 and read from a stream; all three contents
                // load and a document becomes active.
                using (MemoryStream unicode = new MemoryStream(System.Text.Encoding.Unicode.GetBytes(File.ReadAllText(file))))
                {
                    DockManager again = NewDockManager(new Form());
                    again.LoadFromXml(unicode, s => new Pad());
                    Assert.Equal(3, again.Contents.Count);
                    Assert.NotNull(again.ActiveDocument);
                }
            }
            File.Delete(file);
        }

        [Fact]
        public void RequiredEmptyInputIsMarked()
        {
            // Required together with a MaskColor paints the empty box in that colour; text clears
            // it, whitespace-only text counts as empty again, and turning Required off restores
            // the window colour.
            using (InputTextBox box = new InputTextBox { MaskColor = System.Drawing.Color.Yellow, Required = true })
            {
                Assert.Equal(System.Drawing.Color.Yellow, box.BackColor);
                box.Text = "sa";
                Assert.Equal(System.Drawing.SystemColors.Window, box.BackColor);
                box.Text = "  ";
                Assert.Equal(System.Drawing.Color.Yellow, box.BackColor);
                box.Required = false;
                Assert.Equal(System.Drawing.SystemColors.Window, box.BackColor);
            }
        }
    }
}
