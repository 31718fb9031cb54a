/*
 * Checks the licence library's product and option lists, and how a missing or unreadable licence
 * file is handled by LicenceInformation and by LicenceViewForm. LicencePath comes from
 * ProgramFolderTest. The view test instead points the form at a fresh, empty folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cobra.Util;
using MiraRix.Licence;
using Xunit;

namespace Tests
{
    public class LicenceTests : ProgramFolderTest
    {
        [Fact]
        public void ProductAndOptionListsCarryIdsAndNames()
        {
            // Ids must run from 1 to 10 with no gaps, so adding or renumbering a product breaks
            // this assertion.
            CustomComboBoxItem[] products = LicenceEnums.Products.Names.Cast<CustomComboBoxItem>().ToArray();
            Assert.Equal(Enumerable.Range(1, 10), products.Select(p => p.Id));
            Assert.Equal("Iktatás", products.Single(p => p.Id == (int)LicenceEnums.Products.Value.RegisterBook).Name);

            CustomComboBoxItem[] options = LicenceEnums.Options.Names.Cast<CustomComboBoxItem>().ToArray();
            Assert.Equal(Enumerable.Range(1, 5), options.Select(o => o.Id));
            Assert.Equal("Tálca program", options.Single(o => o.Id == (int)LicenceEnums.Options.Value.IsTrayProgram).Name);

            // The binding source must wrap this very Names instance, as Assert.Same checks, not an
            // equal list.
            BindingSource source = LicenceEnums.Options.NamesBindingSource;
            Assert.Same(LicenceEnums.Options.Names, source.DataSource);
            Assert.Equal("Id", LicenceEnums.Options.ValueMember);
            Assert.Equal("Name", LicenceEnums.Products.DisplayMember);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("nem titkosított szöveg")]
        public void MissingOrUnreadableLicenceIsDemo(string licenceText)
        {
            // The null case writes no file at all. The other case writes plain text that cannot be
            // read as a licence.
            if (licenceText != null)
            {
                File.WriteAllText(LicencePath, licenceText);
            }

            LicenceInformation licence = new LicenceInformation();

            // Both cases fall back to the same demo values: 3 users, unlimited records, and a
            // validity date more than 99 years in the past.
            Assert.False(licence.Loaded());
            Assert.True(licence.IsDemo);
            Assert.False(licence.IsTrayProgram);
            Assert.Equal(0, licence.ProductId);
            Assert.Equal(string.Empty, licence.LicenceCode);
            Assert.Equal(3, licence.MaxUser);
            Assert.Equal(int.MaxValue, licence.MaxRecord);
            Assert.True(licence.ValidTo < DateTime.Today.AddYears(-99));
        }

        [Fact]
        public void LicenceViewWithoutLicenceWarnsAndKeepsLabels()
        {
            // A new, empty folder holds no Licence.lic, so the form reports that once and leaves
            // every data label at its dash.
            string folder = Path.Combine(Path.GetTempPath(), "licence-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (UiDriver driver = new UiDriver())
            using (LicenceViewForm form = new LicenceViewForm(folder))
            {
                form.Show();

                Assert.Single(driver.Messages);
                Assert.Contains("Licence.lic", driver.Messages[0]);
                foreach (string name in new[] { "ProductIdDataLabel", "CodeDataLabel", "LicenceToDataLabel", "ValidToDataLlabel", "MaxRecordDataLabel", "OptionsDataLabel" })
                {
                    Assert.Equal("-", Ui.Find<Label>(form, name).Text);
                }
            }

            // A non-recursive delete throws if the form left any file in the folder, so this also
            // checks that nothing was written there.
            Directory.Delete(folder);
        }
    }
}
