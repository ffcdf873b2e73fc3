/*
 * Declares a bootstrap class whose initialization and logging members do nothing in the shown
 * code, and an attribute that holds four settings. The attribute can be placed on almost any
 * program element. Its settings are set through named arguments and read back through properties.
 */
using System;
using System.Runtime.CompilerServices;

namespace App.Bootstrap {
    internal class Bootstrapper {
        static bool initialized;
        /// <summary>
        /// NoInlining makes the runtime keep each of these members as a separate call instead of
        /// inlining it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
				internal static void Initialize() { }
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal static void Log(string c) { }
				[MethodImpl(MethodImplOptions.NoInlining)]
				public Bootstrapper() { }
				/// <summary>
				/// The static constructor runs once, before the type is first used.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				static Bootstrapper() { }
}}
namespace App.Attributes {
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple = true, Inherited = false)]
    sealed class FeatureFlagAttribute : System.Attribute {
        bool enabled;
        bool visible;
        bool required;
        string label;

        /// <summary>
        /// Each property reads or writes its field directly, so a setting left out of the attribute
        /// usage stays false, or null for Label.
        /// </summary>
        public bool Enabled {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => enabled;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => enabled = value;
        }
        public bool Visible {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => visible;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => visible = value;
        }
        public string Label {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => label;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => label = value;
        }
        public bool Required {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => required;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => required = value;
        }
        /// <summary>
        /// Both return constants and read no state.
        /// </summary>
        internal static bool AlwaysTrue() { return true; }
        internal static bool AlwaysFalse() { return false; }
}}
