using System;
using Calabash.Tools.Model.Protocol;
using Xunit;

namespace Calabash.Tests.ToolsModel
{
    public class MappingTests
    {
        [Fact]
        public void KnownIdsFindTheirCells()
        {
            Assert.Equal("Douyu", PlatformsMapping.GetPlatformCell(1).Name);
            Assert.Equal(801, PlatformsMapping.GetPlatformCellByPlatformID("Twitch").Id);
            Assert.Equal(113, new ModuleMapping().GetModuleBlockByModuleName("AccountFramework").Id);
            Assert.Equal("Calabash.GameCapture", new ModuleMapping().GetModuleBlockByProcessName("Calabash.GameCapture").ProcessName);
        }

        [Fact]
        public void UnknownIdsGiveNullPlatformsAndTheDaemonModule()
        {
            // Ids not in the table give null rather than throwing.
            Assert.Null(PlatformsMapping.GetPlatformCell(17));
            Assert.Null(PlatformsMapping.GetPlatformCellByPlatformID("douyu"));
            // Module lookups fall back to the Daemon module (id 110) instead of null.
            Assert.Equal("Daemon", new ModuleMapping().GetModuleBlockByModuleName("CEF").Name);
            Assert.Equal("Daemon", new ModuleMapping().GetModuleBlockByProcessName("").Name);
        }

        [Fact]
        public void NullIdsGiveTheDaemonModuleAndThrowForPlatforms()
        {
            Assert.Equal(110, new ModuleMapping().GetModuleBlockByModuleName(null).Id);
            Assert.Equal(110, new ModuleMapping().GetModuleBlockByProcessName(null).Id);
            // Unlike the module lookups, a null platform id throws.
            Assert.Throws<NullReferenceException>(() => PlatformsMapping.GetPlatformCellByPlatformID(null));
        }
    }
}
