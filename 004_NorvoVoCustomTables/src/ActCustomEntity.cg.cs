/*
 * Defines a custom sub-entity type whose static constructor calls InitializeRuntime once, before
 * the type is first used, and which offers a separate RunInitialization hook and fixed enabled and
 * disabled flags.
 */
namespace NorvoVo.CustomTables
{
    using System.Runtime.CompilerServices;
    
    
    public class ActCustomEntity : Act.Framework.CustomEntities.CustomSubEntity
    {
        #region Fields

        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// The runtime runs a static constructor once per type, before any instance is created or
        /// any static member is accessed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ActCustomEntity()
        {
			InitializeRuntime();
		}
        #endregion

        #region Properties

        #endregion

        #region Indexers

        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunInitialization()
        {
			d.s.fj();
		}
        
        /// <summary>
        /// The result is constant, so callers always see the entity as enabled; IsDisabled below
        /// always returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsEnabled()
        {
        	return true;
		}
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsDisabled()
        {
        	return false;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeRuntime()
		{
			f.u.kLjw4iIsCLsZtxc4lksN0j();
		}
        #endregion
    }
}
