/*
 * Connects WinForms controls to the system database and to global dictionaries.
 * FillTranslationDictionary loads UI texts for the active language into
 * Globals.TranslationKeyValue. Translate then applies those texts by control name, and
 * ExceptionHandler reads the same dictionary, so the fill must run before Translate has any
 * effect. FillCombobox picks its data by the combobox's Name. FillBuildParametersDictionary copies
 * active mParameters rows into Globals.BuildParameters. The static helpers recolour labels, read a
 * control's text by name and store a build version. Numeric values placed into SQL text go through
 * SqlNumber.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Windows.Forms;

namespace TransferApplication.Helpers
{
    public class FormControls
    {
        /// <summary>
        /// The value is parsed as a long with invariant culture, returning its canonical digits or
        /// the literal NULL. For example "7" and " 7" both give "7", while "abc" or null give NULL,
        /// and "LanguageId = NULL" matches no rows in SQL.
        /// </summary>
        private static string SqlNumber(string value)
        {
            long number;
            return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number)
                ? number.ToString(CultureInfo.InvariantCulture)
                : "NULL";
        }
        /// <summary>
        /// The language is looked up by the UI culture's two-letter code, for example "de" for
        /// de-DE, with single quotes doubled. When no row matches, "2" is returned.
        /// </summary>
        private string getLanguage()
        {
            var culture = CultureInfo.CurrentUICulture;
            var dt = new QueryManager().GetDataTablebyQuery("Select Id from zLanguage where Culture = '" + culture.TwoLetterISOLanguageName.Replace("'", "''") + "'", Constants.TRANSFERAPP_DB_SYSTEM);
            if (dt.Rows.Count == 0) return "2";
            return dt.Rows[0][0].ToString();
        }
        public void FillTranslationDictionary()
        {
            try
            {
                var dm = new QueryManager();
                // Without a member instance, the language comes from the UI culture.
                var language = Globals.ElmeraMemberInstance == null ? getLanguage() : Globals.ElmeraMemberInstance.Language;
                DataTable dt = dm.GetDataTablebyQuery("Select (Select ComponentName from mcomponents where Id =  ComponentId) as 'ComponentName',ComponentText from mcomponentsbylanguage where LanguageId =" + SqlNumber(language) + " order by ComponentName ", Constants.TRANSFERAPP_DB_SYSTEM);
                // If the member's language has no texts, the query is retried with the
                // culture-derived language. When that was already the source, the same query
                // simply runs twice.
                if (dt.Rows.Count == 0)
                    dt = dm.GetDataTablebyQuery("Select (Select ComponentName from mcomponents where Id =  ComponentId) as 'ComponentName',ComponentText from mcomponentsbylanguage where LanguageId =" +
                                                SqlNumber(getLanguage()) + " order by ComponentName ", Constants.TRANSFERAPP_DB_SYSTEM);
                // Entries are upserted, so a later call overwrites matching keys but keeps keys
                // the new language lacks.
                foreach (DataRow dr in dt.Rows)
                {
                    if (Globals.TranslationKeyValue.ContainsKey(dr["ComponentName"].ToString()))
                    {
                        Globals.TranslationKeyValue[dr["ComponentName"].ToString()] = dr["ComponentText"].ToString();
                    }
                    else
                    {
                        Globals.TranslationKeyValue.Add(dr["ComponentName"].ToString(), dr["ComponentText"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is logged, and the dictionary keeps whatever rows were copied before
                // it.
                ExceptionHandler.logError(ex);
            }
        }
        /// <summary>
        /// This recursion is depth-first over child controls, and the control passed in has only
        /// its descendants' Text changed. The MenuStrip test compares the exact runtime type name,
        /// so a subclass of MenuStrip does not get its items translated.
        /// </summary>
        public void Translate(Control form)
        {
            if (form.GetType().ToString().ToUpper().Trim() == "SYSTEM.WINDOWS.FORMS.MENUSTRIP")
            {
                setMenuItems((MenuStrip)form);
            }
            foreach (Control c in form.Controls)
            {
                setText(c);
                Translate(c);
            }
        }
        /// <summary>
        /// Controls whose Name has no entry keep their current text.
        /// </summary>
        void setText(Control control)
        {
            if (Globals.TranslationKeyValue.ContainsKey(control.Name))
            {
                control.Text = Globals.TranslationKeyValue[control.Name];
            }
        }

        /// <summary>
        /// Only two levels are translated: top-level items and their direct drop-down items. The
        /// foreach casts each item to ToolStripMenuItem, so every item in those two levels must be
        /// one.
        /// </summary>
        void setMenuItems(MenuStrip menustrip)
        {
            foreach (ToolStripMenuItem menu in menustrip.Items)
            {
                if (Globals.TranslationKeyValue.ContainsKey(menu.Name))
                {
                    menu.Text = Globals.TranslationKeyValue[menu.Name];
                }
                foreach (ToolStripMenuItem submenu in menu.DropDownItems)
                {
                    if (Globals.TranslationKeyValue.ContainsKey(submenu.Name))
                    {
                        submenu.Text = Globals.TranslationKeyValue[submenu.Name];
                    }
                }
            }
        }
        /// <summary>
        /// A combobox whose Name matches no case is left untouched.
        /// </summary>
        public void FillCombobox(ComboBox combobox)
        {
            QueryManager qm = new QueryManager();
            DataTable dt = new DataTable();
            switch (combobox.Name)
            {
                case "cmbGridViewFilter":
                    // This branch and the others that use ElmeraMemberInstance require it to be
                    // non-null.
                    dt = qm.GetDataTablebyQuery("Select mgeneralId as Id,Text as Name from mgeneralbylanguage where mgeneralId in (Select Id from mgeneral  where MasterType = (Select Id from zAttribute where Type = 'MasterType' and Value = 'GridViewFilter')) and languageId = " + SqlNumber(Globals.ElmeraMemberInstance.Language), Constants.TRANSFERAPP_DB_SYSTEM);
                    combobox.ValueMember = "Id";
                    combobox.DisplayMember = "Name";
                    combobox.DataSource = dt;
                    // SelectedIndex = 0 needs at least one row; with an empty result the
                    // assignment throws.
                    combobox.SelectedIndex = 0;
                    break;
                case "cmbLanguage":
                        dt = qm.GetDataTablebyQuery("Select Id,Language from zLanguage", Constants.TRANSFERAPP_DB_SYSTEM);
                    combobox.DataSource = dt;
                    combobox.ValueMember = "Id";
                    combobox.DisplayMember = "Language";
                    // This selects the row with Id 1 if one exists.
                    combobox.SelectedValue = 1;
                    break;
                case "cmbSpecialInstructions":
                    dt = qm.GetDataTablebyQuery("Select mgeneralId as Id,Text as Name from mgeneralbylanguage where mgeneralId in (Select Id from mgeneral  where MasterType = (Select Id from zAttribute where Type = 'MasterType' and Value = 'SpecialInstructions')) and languageId = " + SqlNumber(Globals.ElmeraMemberInstance.Language), Constants.TRANSFERAPP_DB_SYSTEM);
                    combobox.DataSource = dt;
                    combobox.ValueMember = "Id";
                    combobox.DisplayMember = "Name";
                    combobox.SelectedIndex = 0;
                    break;
                case "cmbDriveLetter":
                    // "---" is always the first entry, ahead of any drive.
                    combobox.Items.Add("---");
                    DriveInfo[] drives = DriveInfo.GetDrives();
                    foreach (DriveInfo d in drives.Where(d => d.IsReady))
                    {
                        string folderPath = d.RootDirectory.FullName;

                        // The comparison is exact and case-sensitive.
                        if (folderPath.Equals(@"C:\"))
                        {
                            continue;
                        }
                        if (hasAccessToFolder(folderPath) == false)
                        {
                            continue; //ignore restricted folders
                        }
                        DirectoryInfo rootDirectory = new DirectoryInfo(folderPath);
                        if (rootDirectory == null)
                        {
                            continue;
                        }
                        FileInfo[] files = rootDirectory.GetFiles("*.*").Where(s => !s.Attributes.HasFlag(FileAttributes.Hidden)).ToArray();

                        DirectoryInfo[] dirs = rootDirectory.GetDirectories("*.*").Where(s => !s.Attributes.HasFlag(FileAttributes.Hidden)).ToArray();

                        // A drive is kept only if its root has at least one visible file, at most
                        // 5 visible folders and at most 15 visible files. For example, 3 files and
                        // 2 folders is kept; 0 files or 16 files is skipped.
                        if (files.Count() == 0 || dirs.Count() > 5 || files.Count() > 15)
                        {
                            continue;
                        }
                        combobox.Items.Add(d.RootDirectory.FullName);
                    }
                    break;
                case "cmbProtocolName":
                    // The protocol list depends on the lower-cased product version.
                    if (Globals.ElmeraMemberInstance.ProductVersion.ToLower() == "phys_and_24")
                    {
                        combobox.Items.Add("---");
                        combobox.Items.Add(Constants.PROTOCOL_SRADOC);
                        // The KKH and BesV entries are offered only for Germany and only when the
                        // matching ID is set; visibility is switched on only in that case.
                        if (Globals.ElmeraMemberInstance.Country == Constants.COUNTRY_GERMANY)
                        {
                            if (!string.IsNullOrEmpty(Globals.ElmeraMemberInstance.KKHID))
                            {
                                combobox.Items.Add(Constants.PROTOCOL_SRADOC + "/KKH");
                            }
                            if (!string.IsNullOrEmpty(Globals.ElmeraMemberInstance.ExternalID))
                            {
                                combobox.Items.Add(Constants.PROTOCOL_SRADOC + "/BesV");
                            }
                            combobox.Visible = true;
                        }
                        if (!Globals.ElmeraMemberInstance.ProductVersion.ToLower().Equals(Constants.PROTOCOL_SRADOC.ToLower())) combobox.Items.Add("ELMERA24");
                    }
                    else
                    {
                        // Any other product version gives a single hidden entry, its lower-cased
                        // text.
                        combobox.Items.Add(Globals.ElmeraMemberInstance.ProductVersion.ToLower());
                        combobox.Visible = false;
                    }
                    // Index 0 is "---" in the first branch and the sole entry in the second.
                    combobox.SelectedIndex = 0;
                    break;
            }
        }
        /// <summary>
        /// Both the file listing and the ACL read must succeed; where the platform has no ACLs, the
        /// listing alone. UnauthorizedAccessException maps to false; other IO errors reach
        /// FillCombobox.
        /// </summary>
        bool hasAccessToFolder(string folderPath)
        {
            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo(folderPath);
                // The listing is discarded and made only so that a denied read throws here.
                dirInfo.GetFiles("*.*").Where(s => !s.Attributes.HasFlag(FileAttributes.Hidden)).ToArray();
                Directory.GetAccessControl(folderPath);

                return true;


            }
            catch (UnauthorizedAccessException ex)
            {
                return false;
            }
            catch (PlatformNotSupportedException)
            {
                // No ACLs on this platform: the files were listed, so the folder is accessible.
                return true;
            }
        }
    /// <summary>
    /// SteelBlue is the normal label colour, restored after setErrorOnLabel turned it red.
    /// </summary>
    public static void removeErrorOnLabel(Label label)
    {
        label.ForeColor = System.Drawing.Color.SteelBlue;
    }
    public static void setErrorOnLabel(Label label)
    {
        label.ForeColor = System.Drawing.Color.Red;
    }
    /// <summary>
    /// Find searches all nested children and takes the first control with that name. The switch
    /// uses the runtime type's short name, so a TextBox subclass falls to the default case. There
    /// any control that is not a RichTextBox fails the cast, the error is logged and an empty
    /// string is returned. A DateTimePicker always yields an empty string.
    /// </summary>
    public static string getText(string controlId, Form form)
    {
        try
        {
            Control control = form.Controls.Find(controlId, true).FirstOrDefault();
            if (control != null)
            {
                switch (control.GetType().Name)
                {
                    case "TextBox":
                        return ((TextBox)control).Text != null ? ((TextBox)control).Text : "";
                    case "RichTextBox":
                        return ((RichTextBox)control).Text != null ? ((RichTextBox)control).Text : "";
                    case "DateTimePicker":
                        return "";
                    case "MaskedTextBox":
                        return ((MaskedTextBox)control).Text != null ? ((MaskedTextBox)control).Text : "";
                    default: return ((RichTextBox)control).Text != null ? ((RichTextBox)control).Text : "";
                }
            }
            else return string.Empty;

        }
        catch (Exception ex)
        {
            ExceptionHandler.logError(ex);
            return string.Empty;
        }
    }

    /// <summary>
    /// The result is true only when the import XML file exists directly in the configured import
    /// directory.
    /// </summary>
    public bool SetImportButtonVisibility()
    {
        return File.Exists(ApplicationParameters.ImportDirectory + Path.DirectorySeparatorChar + Constants.ELMERA_IMPORT_XML);
    }

    /// <summary>
    /// Active rows are upserted by Name, so with duplicate names the last row read wins. There is
    /// no catch here, so query errors reach the caller.
    /// </summary>
    public void FillBuildParametersDictionary()
    {
        var dm = new QueryManager();
        var dt = dm.GetDataTablebyQuery("Select * from mParameters where IsActive = 1", Constants.TRANSFERAPP_DB_SYSTEM);
        foreach (DataRow dr in dt.Rows)
        {
            if (Globals.BuildParameters.ContainsKey(dr["Name"].ToString()))
            {
                Globals.BuildParameters[dr["Name"].ToString()] = dr["Value"].ToString();
            }
            else
            {
                Globals.BuildParameters.Add(dr["Name"].ToString(), dr["Value"].ToString());
            }
        }
    }

    /// <summary>
    /// Convert.ToInt32 runs first, so non-numeric text throws before the database is touched; null
    /// converts to 0. The global value is set before the update of parameter row 2 runs.
    /// </summary>
    public static void UpdateBuildVersion(string version)
    {
        Globals.LatestVersion = Convert.ToInt32(version);
        var dm = new QueryManager();
        dm.ExecuteQuery("Update mParameters set Value ='" + version + "' where Id = 2", Constants.TRANSFERAPP_DB_SYSTEM);

    }
}
}
