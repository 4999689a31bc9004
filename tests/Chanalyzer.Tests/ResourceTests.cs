/*
 * Checks that forms, localized strings and the signature library load their resources: a dialog
 * title, combo box items, list images, a formatted message, and how many signatures the signature
 * viewer lists for each band and category.
 */
using System.Linq;
using System.Windows.Forms;
using Chanalyzer;
using Xunit;

namespace Chanalyzer.Tests
{
    public class ResourceTests
    {
        [Fact]
        public void DialogsOpenWithTheirLayoutImagesAndTexts()
        {
            using (PreferencesForm prefs = new PreferencesForm())
            using (DeviceOpenForm devices = new DeviceOpenForm())
            {
                Assert.Equal("Preferences", prefs.Text);
                // The preferences form must hold exactly one panel with exactly one combo box;
                // Single throws if that layout changes.
                Assert.Equal(2, prefs.Controls.OfType<Panel>().Single().Controls.OfType<ComboBox>().Single().Items.Count);
                Assert.Equal(2, devices.Controls.OfType<ListView>().Single().LargeImageList.Images.Count);
            }
            // The argument is formatted into the resource text.
            Assert.Equal("The device manager could not start: no USB", Localizer.GetString("DeviceManagerStartErrorMessage", "no USB"));
        }

        [Fact]
        public void SignatureLibraryListsItsDevicesByBandAndCategory()
        {
            Assert.Equal(21, SignatureCollection.Instance().deviceSigs.Count(s => s.Icon != null && s.Profile != null));
            using (SignatureViewer viewer = new SignatureViewer())
            {
                FlowLayoutPanel list = viewer.Controls.OfType<FlowLayoutPanel>().Single();
                // Sets the band and category, then counts the entries the viewer put into its flow
                // panel.
                int Shown(float band, DeviceSignature.Categories category)
                {
                    viewer.Band = band;
                    viewer.SelectedCategory = category;
                    return list.Controls.Count;
                }
                // The counts for the four 2.4 GHz categories below add up to the same total: 5 + 3
                // + 10 + 1 = 19.
                Assert.Equal(19, Shown(2.4f, DeviceSignature.Categories.None));
                Assert.Equal(5, Shown(2.4f, DeviceSignature.Categories.Wifi));
                Assert.Equal(3, Shown(2.4f, DeviceSignature.Categories.Audio));
                Assert.Equal(10, Shown(2.4f, DeviceSignature.Categories.HID));
                Assert.Equal(1, Shown(2.4f, DeviceSignature.Categories.Other));
                Assert.Equal(1, Shown(5f, DeviceSignature.Categories.Video));
                // No signature is listed for this band in any category.
                Assert.Equal(0, Shown(0.9f, DeviceSignature.Categories.None));
            }
        }
    }
}
