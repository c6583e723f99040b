/*
 * Checks Config.LoadVersion against a file with known content and against a path that does not
 * exist. It also checks that a Person stored in Config.Groupinglists keeps its group and area
 * names and prints by area.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Launcher_win;
using Xunit;

namespace Tests
{
    public class LauncherTests
    {
        [Fact]
        public void LoadVersionIsTheFilesSha256InLowercaseHex()
        {
            // The temporary file is deleted in finally, so it is removed even when the assertion
            // fails.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "abc", Encoding.ASCII);
            try
            {
                Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", Config.LoadVersion(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void LoadVersionOfAFileThatCannotBeReadIsEmpty()
        {
            Assert.Equal("", Config.LoadVersion(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())));
        }

        [Fact]
        public void ServerEntriesAreKeptUnderTheirGroupAndShownByArea()
        {
            Config.Groupinglists["Tests"] = new List<Person>
            {
                new Person("Group", "Area 1", "District", "127.0.0.1", 7000, 7001, 1, 2, "channel", "Client.exe")
            };

            Person person = Config.Groupinglists["Tests"][0];
            Assert.Equal("Group", person.GroupName);
            Assert.Equal("Area 1", person.ListAreaName);
            // ToString shows only the area name after a fixed prefix, not the group or the
            // address.
            Assert.Equal("区服:Area 1", person.ToString());
        }
    }
}
