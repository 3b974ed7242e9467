/*
 * Saves a setting under a GUID-based name and reads it back by name through ApplicationService. It
 * then changes the same object and saves it again, and checks that a read by name returns the same
 * Id with the new value, so the value cached by the first read does not outlive the update.
 */
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Application settings written and read back by name through ApplicationService, past the DAO cache.
    /// </summary>
    public class ApplicationSettingTests
    {
        [Fact]
        public void ASavedSettingIsReadByNameAndAChangeReplacesTheCachedValue()
        {
            var applicationService = ServiceFactory.CreateService<ApplicationService>();
            string name = "Setting" + System.Guid.NewGuid().ToString("N");

            var setting = new ApplicationSetting { Name = name, Value = "first", Enabled = true };
            applicationService.SaveApplicationSetting(setting);
            Assert.Equal("first", applicationService.GetApplicationSetting(name).Value);

            setting.Value = "second";
            // The instance already carries the Id from the first save; the Id check below shows
            // this save updated the row rather than adding one.
            applicationService.SaveApplicationSetting(setting);
            ApplicationSetting read = applicationService.GetApplicationSetting(name);
            Assert.Equal(setting.Id, read.Id);
            Assert.Equal("second", read.Value);
        }
    }
}
