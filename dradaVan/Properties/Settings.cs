/*
 * Keeps the program's settings on top of ApplicationSettingsBase: one read-only,
 * application-scoped web service address and user-scoped window placement values (three points, a
 * size and an int) that can be read and written. Each property reads or writes the base class's
 * indexer under a key equal to its own name, and casts the stored object back to its type. Every
 * caller shares the one instance behind Default. Values set here stay in memory until the base
 * class's Save writes them out.
 */
namespace dradaVan.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10" +
        ".0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the instance so that access from several threads is serialized. It
        /// returns a SettingsBase, hence the cast back to Settings.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// Always returns the same instance, made once when the type is first used.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Application-scoped settings get no setter here, so the address can only be read. The
        /// default in the attribute applies when the configuration gives no value.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://soap.dradavan.com/ccprofile.php")]
        public string dradaVan_com_dradavan_soap_ccprofileService {
            get {
                // The key must match a property name exactly, or the base class throws. A stored
                // value of another type fails the cast.
                return ((string)(this["dradaVan_com_dradavan_soap_ccprofileService"]));
            }
        }
        
        /// <summary>
        /// The list window's placement, as MainLoop saves it when the window closes. A zero
        /// NormalSize means none was saved yet: the window then keeps its own placement.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point MinimizedPos {
            get {
                return ((global::System.Drawing.Point)(this["MinimizedPos"]));
            }
            set {
                this["MinimizedPos"] = value;
            }
        }
        
        /// <summary>
        /// The "0, 0" default is turned into a Point by that type's converter, so an unchanged
        /// setting reads as the origin.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point MaximizedPos {
            get {
                return ((global::System.Drawing.Point)(this["MaximizedPos"]));
            }
            set {
                this["MaximizedPos"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point NormalPos {
            get {
                return ((global::System.Drawing.Point)(this["NormalPos"]));
            }
            set {
                this["NormalPos"] = value;
            }
        }
        
        /// <summary>
        /// Only the size is kept here; NormalPos holds the matching corner, so the two together
        /// describe one rectangle.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size NormalSize {
            get {
                return ((global::System.Drawing.Size)(this["NormalSize"]));
            }
            set {
                this["NormalSize"] = value;
            }
        }
        
        /// <summary>
        /// Stored and returned as a plain int with no range check, so any value written here comes
        /// back unchanged.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int ShowCmd {
            get {
                return ((int)(this["ShowCmd"]));
            }
            set {
                this["ShowCmd"] = value;
            }
        }
    }
}
