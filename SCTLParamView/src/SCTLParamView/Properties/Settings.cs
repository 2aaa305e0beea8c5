/*
 * Keeps per-user window sizes, states, positions and splitter distances for the main window and
 * the confirm dialog. Every value lives in the ApplicationSettingsBase store under a key equal to
 * its property name and is cast back to its type when read. Changes persist only when Save is
 * called on Default.
 */
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace SCTLParamView.Properties
{
    /// <summary>
    /// The user's window layout of the main window and the confirm dialog, kept between runs.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance so that access from several threads is
        /// serialized. All callers share it through Default.
        /// </summary>
        private static readonly Settings s_defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return s_defaultInstance; }
        }

        /// <summary>
        /// Each property reads and writes the indexer under its own name, which must equal the
        /// property name for ApplicationSettingsBase to find it. The default text is converted to
        /// the property type, so "0, 0" becomes an empty Size.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public Size GUI_FormSize { get { return (Size)this["GUI_FormSize"]; } set { this["GUI_FormSize"] = value; } }

        [UserScopedSetting, DefaultSettingValue("Normal")]
        public FormWindowState GUI_State { get { return (FormWindowState)this["GUI_State"]; } set { this["GUI_State"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int GUI_LocationX { get { return (int)this["GUI_LocationX"]; } set { this["GUI_LocationX"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int GUI_LocationY { get { return (int)this["GUI_LocationY"]; } set { this["GUI_LocationY"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int GUI_SplitterDistanceMain { get { return (int)this["GUI_SplitterDistanceMain"]; } set { this["GUI_SplitterDistanceMain"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int GUI_SplitterDistanceVertical { get { return (int)this["GUI_SplitterDistanceVertical"]; } set { this["GUI_SplitterDistanceVertical"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int GUI_SplitterDistanceParam { get { return (int)this["GUI_SplitterDistanceParam"]; } set { this["GUI_SplitterDistanceParam"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int GUI_SplitterDistanceProject { get { return (int)this["GUI_SplitterDistanceProject"]; } set { this["GUI_SplitterDistanceProject"] = value; } }

        /// <summary>
        /// The confirm dialog's values mirror the main window's size, state and location under
        /// their own keys, so the two windows are restored independently.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public Size GUI_FormConfirmSize { get { return (Size)this["GUI_FormConfirmSize"]; } set { this["GUI_FormConfirmSize"] = value; } }

        [UserScopedSetting, DefaultSettingValue("Normal")]
        public FormWindowState GUI_ConfirmState { get { return (FormWindowState)this["GUI_ConfirmState"]; } set { this["GUI_ConfirmState"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int GUI_ConfirmLocationX { get { return (int)this["GUI_ConfirmLocationX"]; } set { this["GUI_ConfirmLocationX"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int GUI_ConfirmLocationY { get { return (int)this["GUI_ConfirmLocationY"]; } set { this["GUI_ConfirmLocationY"] = value; } }
    }
}
