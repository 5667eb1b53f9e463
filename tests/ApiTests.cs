using System;
using System.IO;
using ProfileLUT;
using TaliseApiCommands;
using Xunit;

namespace Tests
{
    // The Api is one instance for the program.
    public class ApiTests
    {
        private static readonly Api api = Api.Instance;
        private static readonly string resources = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources") + Path.DirectorySeparatorChar;

        [Fact]
        public void UnknownProfileOrDeviceClockFails()
        {
            Assert.Throws<ArgumentException>(() => api.API_SetupProfile(resources, "No such profile", 245760));
            // Offered at 245.76 MHz only.
            Assert.Throws<ArgumentException>(() => api.API_SetupProfile(resources, "Rx 200MHz, IQrate 245.76MHz", 122880));

            // The view reads element 0 of the list the look-up fills: an unknown name leaves it empty.
            Profile.Instance.PopulateProfileMembers("No such profile", (byte)Profile.DIRECTION.RX);
            Assert.Empty(Profile.Instance.RxProfile);
        }
    }
}
