/*
 * Tests drive the Arrow supplier plug-in through the host's own entry point and check what it
 * reads from and writes to stored preferences. Store saves values with ArrowPreferences.Save, Load
 * then builds a new supplier, and PreferencesOf reads that supplier's private preferences by
 * reflection. The XDG_CONFIG_HOME variable and the temp directory are shared by the whole process,
 * which is why the assembly attribute turns off parallel test runs.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Altium.SDK.Base;
using SDKSupplier.Arrow;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SDKSupplier.Tests
{
    /// <summary>Loads the plug-in as the host does, with a preferences file apart from the user's own, empty at each test's start.</summary>
    public abstract class HostTest
    {
        /// <summary>
        /// xUnit builds a new test-class instance for each test, so this runs before every test and
        /// wipes whatever earlier tests saved.
        /// </summary>
        protected HostTest()
        {
            var home = Path.Combine(Path.GetTempPath(), "sdksupplier-tests");
            if (Directory.Exists(home))
                Directory.Delete(home, true);
            // Setting this variable affects the whole process, not just this test.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
        }

        protected static ArrowSupplier Load()
        {
            return (ArrowSupplier)new SupplierEntry().CreateSupplier(new Client());
        }

        protected static ArrowPreferences PreferencesOf(ArrowSupplier supplier)
        {
            // If the field is renamed, GetField returns null and GetValue throws, so the tests
            // fail at this line.
            return (ArrowPreferences)typeof(ArrowSupplier).GetField("preferences", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(supplier);
        }

        protected static void Store(string userName, string password, string region)
        {
            new ArrowPreferences(new Client()) { UserName = userName, Password = password, Region = region }.Save();
        }
    }

    public class SupplierTests : HostTest
    {
        [Fact]
        public void CreateSupplier_GivesArrowSupplierWithStoredPreferences()
        {
            Store("alice", "secret", "na");
            var supplier = Load();
            Assert.Equal("Arrow", supplier.SourceName());
            // Assert.Equal compares the two arrays element by element, checking all three values
            // in one assertion.
            Assert.Equal(new[] { "alice", "secret", "na" }, new[] { PreferencesOf(supplier).UserName, PreferencesOf(supplier).Password, PreferencesOf(supplier).Region });
        }

        [Fact]
        public void SearchUrl_IsArrowPartsAddress()
        {
            Assert.Equal("http://parts.arrow.com/item/search/#st=LM358DR", Load().GetSearchUrl("LM358DR"));
        }

        [Fact]
        public void OptionsPage_ShowsStoredValues_ModifiedWhenEdited_AppliesForTheNextSupplier()
        {
            Store("alice", "secret", "na");
            var page = Load().GetOptionsPage().Form;
            Assert.Equal("alice", page.Controls["textBoxUserName"].Text);
            Assert.Equal("secret", page.Controls["textBoxPassword"].Text);
            // The stored region code "na" must appear in the combo box as its display name.
            Assert.Equal("North America", ((ComboBox)page.Controls["comboBoxRegions"]).SelectedItem.ToString());
            Assert.False(page.GetModified());

            page.Controls["textBoxUserName"].Text = "bob";
            Assert.True(page.GetModified());
            // The next Load must read "bob", so this call has to carry the edited text into stored
            // preferences.
            page.GetStateControls();

            var supplier = Load();
            Assert.Equal("bob", PreferencesOf(supplier).UserName);
            Assert.Equal("bob", supplier.GetOptionsPage().Form.Controls["textBoxUserName"].Text);
        }

        [Fact]
        public void OptionsPage_DefaultsEmptyTheFields_ReadOnlyLocksThem()
        {
            Store("alice", "secret", "na");
            var page = Load().GetOptionsPage().Form;
            page.SetDefaultState();
            page.SetState_ReadOnly(true);

            var regions = (ComboBox)page.Controls["comboBoxRegions"];
            // Joining the two texts checks that both fields are empty with a single assertion.
            Assert.Equal(string.Empty, page.Controls["textBoxUserName"].Text + page.Controls["textBoxPassword"].Text);
            Assert.Empty(regions.Items);
            Assert.True(page.GetModified());
            Assert.True(((TextBox)page.Controls["textBoxUserName"]).ReadOnly);
            Assert.True(((TextBox)page.Controls["textBoxPassword"]).ReadOnly);
            Assert.False(regions.Enabled);
        }

        [Fact]
        public void SetStateOptions_ReadsTheArrowSectionOfIniText_EmptyTextLoadsTheStoredFile()
        {
            Store("alice", "secret", "eu");
            var supplier = Load();
            var preferences = PreferencesOf(supplier);

            // Only the [Arrow] section counts, so "nobody" is ignored; Region is absent from the
            // text and ends up "na", not the stored "eu".
            supplier.SetState_Options("[Other]\r\nUserName=nobody\r\n[Arrow]\r\nUserName=carol\r\nPassword=pw\r\n");
            Assert.Equal(new[] { "carol", "pw", "na" }, new[] { preferences.UserName, preferences.Password, preferences.Region });

            // The preferences object fetched earlier is updated in place, so empty text brings
            // back alice, secret and eu.
            supplier.SetState_Options(string.Empty);
            Assert.Equal(new[] { "alice", "secret", "eu" }, new[] { preferences.UserName, preferences.Password, preferences.Region });
        }
    }
}
