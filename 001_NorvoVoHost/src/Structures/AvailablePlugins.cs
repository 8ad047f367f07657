using System.Collections.Generic;
using NorvoVo.Plugin;

namespace NorvoVo.Host.Structures
{
    /// <summary>
    /// The plugins PluginServices found, in the order they were loaded.
    /// </summary>
    public class AvailablePlugins : List<AvailablePlugin>
    {
    }

    public class AvailablePlugin
    {
        /// <summary>The plugin assembly's file.</summary>
        public string AssemblyPath { get; set; }

        public CPlugin Instance { get; set; }
    }
}
