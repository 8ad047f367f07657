using System.Runtime.CompilerServices;

namespace NorvoVo.IconChanger
{
    /// <summary>
    /// Settings saved as JSON; the property names are the JSON keys, so renaming one makes older
    /// files lose that value.
    /// </summary>
    public class ConfigurationItem
    {
        /// <summary>
        /// Values missing from a file keep their defaults: null for strings, false for flags.
        /// </summary>
        private string imagePath;

        private bool isUrl;

        private bool isLocal;

        private bool saveLocalCopy;

        private string localImagePath;

        public string ImagePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return imagePath;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                imagePath = value;
            }
        }

        /// <summary>
        /// Tells whether ImagePath is a web address rather than a file path.
        /// </summary>
        public bool IsURL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return isUrl;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isUrl = value;
            }
        }

        public bool IsLocal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return isLocal;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isLocal = value;
            }
        }

        public bool SaveLocalCopy
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return saveLocalCopy;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                saveLocalCopy = value;
            }
        }

        /// <summary>
        /// Where the saved copy lives when SaveLocalCopy is set.
        /// </summary>
        public string LocalImagePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return localImagePath;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                localImagePath = value;
            }
        }
    }
}
