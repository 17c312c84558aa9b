/*
 * Collects and checks the export destination in a fixed-size Windows Forms dialog, then hands the
 * result back through internal fields that the caller reads after the form closes:
 * Destination_Path, PASS, isMerge and isSingleFolder. Browse fills the text box from a folder or
 * save-file dialog, and OK checks whatever text is there again, sending UNC or mapped network
 * paths and local drive paths through separate checks. When the writer is PST, an optional split
 * size is turned into bytes and stored in the shared Common.PST_MAX_SIZE before the path is
 * judged. Failed checks are shown through Prompt_Messages and leave PASS false, and exceptions are
 * logged through the supplied ExceptionLogger.
 */
using Logger;
using System.Windows.Forms;
using System.IO;
using System;
using System.Drawing;
using RalteVik.Models;
using System.ComponentModel;
using log4net;
using log4net.Repository.Hierarchy;
using log4net.Core;
using System.Text.RegularExpressions;

namespace RalteVik
{
    /// <summary>
    /// Modal destination picker: callers set filters and filter_name before showing it and read
    /// Destination_Path and PASS after it closes.
    /// </summary>
    public class DestinationForm : Form
    {

        /// <summary>
        /// DestinationForm class name constant
        /// </summary>
        private const string CLASS_NAME = "DestinationForm";

        /// <summary>
        /// Title of the save-file dialog that Browse shows in merge mode.
        /// </summary>
        internal string filter_name = string.Empty;

        /// <summary>
        /// Filter string of the save-file dialog in merge mode. It is passed as-is, so a string not
        /// in the "description|pattern" form makes the assignment throw, and the Browse handler's
        /// outer catch logs that.
        /// </summary>
        internal string filters = string.Empty;

        /// <summary>
        /// Accepted destination: a folder path in folder mode, or a full .pst file path in file
        /// mode. Most failed OK checks reset it to empty.
        /// </summary>
        internal string Destination_Path = string.Empty;

        /// <summary>
        /// True when the result is a single target file rather than a folder. OK forces it to true
        /// while the merge check box is hidden.
        /// </summary>
        internal bool isMerge = false;

        /// <summary>
        /// Holds a prompt only while it is shown; it is set back to null right after each
        /// ShowPrompt call.
        /// </summary>
        private Prompt_Messages prompt_message = null;

        /// <summary>
        /// Set only after OK accepts a path, so the caller can tell an accepted destination from a
        /// plain close.
        /// </summary>
        internal bool PASS = false;

        private ExceptionLogger m_LogObj = null;

        /// <summary>
        /// Selects format-specific rules: PST requires a .pst name and shows the split panel, while
        /// other writers hide that panel.
        /// </summary>
        private Writers m_Writer = Writers.UNKNOWN;

        /// <summary>
        /// Mirrors the two radio buttons. Its default of false matches the designer default, where
        /// the hierarchy option is checked.
        /// </summary>
        internal bool isSingleFolder = false;

        private System.ComponentModel.IContainer components = null;
        private TextBox destination_textbox;
        private Label label1;
        internal CheckBox merge_chckbox;
        private Button browse_btn;
        private GroupBox group_box;
        private Button ok_btn;
        internal RadioButton rbtnsinglefolder;
        internal RadioButton rbtnfolderhierarchy;
        private NumericUpDown split_numeric_size;
        private CheckBox split_pst_checkbox;
        private Label default_pst_size_label;
        private ComboBox Size_type_listbox;
        private Button btn_AdvSettings;
        private GroupBox split_count_setting_panel;

        /// <summary>
        /// DestinationForm constructor
        /// </summary>
        /// <param name="p_LogObj">contains the ExceptionLogger</param>
        /// <param name="p_writer">contains the Writers</param>
        public DestinationForm(ExceptionLogger p_LogObj, Writers p_writer)
        {
            // InitializeComponent must run first because the lines below use controls that it
            // creates.
            InitializeComponent();
            m_LogObj = p_LogObj;
            m_Writer = p_writer;
            // Adds a second handler next to the designer's CheckedChanged one. Both clear the text
            // box, and this one also keeps isMerge in step with the box.
            this.merge_chckbox.CheckStateChanged += new EventHandler(merge_chckbox_CheckStateChanged);
            // With the merge box hidden it stays unchecked unless it is set from code, so Browse
            // opens the folder dialog.
            this.rbtnfolderhierarchy.Visible = false;
            this.merge_chckbox.Visible = false;


        }

        private void merge_chckbox_CheckStateChanged(object sender, EventArgs e)
        {
            // A path chosen for one mode (folder or file) does not fit the other, so it is cleared
            // whenever the mode changes.
            this.destination_textbox.Text = string.Empty;
            if (this.merge_chckbox.Checked)
            {
                this.isMerge = true;
            }
            else
                this.isMerge = false;

        }

        /// <summary>
        /// This method call when the user clicks the Browse Button.It opens the FolderBrowserDialog when merge check box is in uncheck state and opens the saveFileDialoag when merge is in check state
        /// </summary>
        /// <param name="sender">contains the object</param>
        /// <param name="e">contains the EventArgs</param>
        private void browse_btn_Click(object sender, EventArgs e)
        {
            string filePath = string.Empty;

            try
            {
                // File mode: the user names a target .pst file. The dialog does not ask about
                // overwriting because an existing file is handled further down by taking a new
                // path.
                if (merge_chckbox.Checked)
                {
                    this.isMerge = true;
                    SaveFileDialog save_file_dialog = new SaveFileDialog();

                    if (Directory.Exists("C:\\"))
                        save_file_dialog.InitialDirectory = "C:\\";

                    save_file_dialog.Filter = filters;
                    save_file_dialog.Title = filter_name;
                    save_file_dialog.OverwritePrompt = false;

                    if (save_file_dialog.ShowDialog() == DialogResult.OK)
                    {
                        filePath = save_file_dialog.FileName;

                        if (!string.IsNullOrEmpty(filePath))
                        {
                            // LastIndexOf ignores case, so "D:\Out\Backup.PST" gives ".PST",
                            // "Backup" and "D:\Out".
                            string extension = filePath.ToString().Substring(filePath.ToString().LastIndexOf(".pst", StringComparison.OrdinalIgnoreCase));
                            string file_name = Path.GetFileNameWithoutExtension(filePath.ToString());
                            string directory = Path.GetDirectoryName(filePath.ToString());

                            if (extension.ToLower() == ".pst".ToLower())
                            {
                                if (file_name.ToLower().Contains(".pst".ToLower()))
                                {
                                    file_name = file_name.Replace(".pst", "");
                                }
                            }

                            // A network target only needs an existing parent folder. Any exception
                            // while checking it is logged and treated the same as a missing
                            // folder.
                            if (IsNetworkPath(filePath.ToString()))
                            {
                                try
                                {
                                    string dir = Path.GetDirectoryName(filePath.ToString());

                                    if (!Directory.Exists(dir))
                                    {
                                        prompt_message = new Prompt_Messages(null);
                                        prompt_message.ShowPrompt("Destination directory does not exist.", this);
                                        prompt_message = null;
                                        filePath = string.Empty;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_LogObj.LogError(CLASS_NAME, "browse_btn_Click", ex);
                                    prompt_message = new Prompt_Messages(null);
                                    prompt_message.ShowPrompt("Destination directory does not exist.", null);
                                    prompt_message = null;
                                    filePath = string.Empty;
                                }
                            }
                            else
                            {
                                // A local target goes through IsValidPath. With the merge box
                                // checked, that method checks only the drive form and the
                                // characters and creates no folders.
                                if (!this.IsValidPath(filePath.ToString()))
                                {

                                    prompt_message = new Prompt_Messages(null);
                                    prompt_message.ShowPrompt("Destination directory does not exist.", this);
                                    prompt_message = null;
                                    filePath = string.Empty;
                                }
                            }
                        }
                        else
                        {
                            // The dialog returned OK with an empty name, so the user is asked for
                            // a path instead.
                            prompt_message = new Prompt_Messages(null);
                            prompt_message.ShowPrompt("Please select destination path to export.", this);
                            prompt_message = null;
                            filePath = string.Empty;
                        }

                    }


                }
                else if (!merge_chckbox.Checked)
                {
                    this.isMerge = false;
                    FolderBrowserDialog folder_browser_dialog = new FolderBrowserDialog();

                    if (folder_browser_dialog.ShowDialog() == DialogResult.OK)
                    {
                        filePath = folder_browser_dialog.SelectedPath;

                        if (!string.IsNullOrEmpty(filePath))
                        {
                            // Same network check as in file mode, except that the chosen folder
                            // itself must exist.
                            if (this.IsNetworkPath(filePath.ToString()))
                            {


                                try
                                {
                                    if (!Directory.Exists(filePath.ToString()))
                                    {
                                        prompt_message = new Prompt_Messages(null);
                                        prompt_message.ShowPrompt("Destination directory does not exist.", this);
                                        prompt_message = null;
                                        filePath = string.Empty;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_LogObj.LogError(CLASS_NAME, "browse_btn_Click", ex);
                                    prompt_message = new Prompt_Messages(null);
                                    prompt_message.ShowPrompt("Destination directory does not exist.", null);
                                    prompt_message = null;
                                    filePath = string.Empty;
                                }
                            }
                            else
                            {
                                // In folder mode IsValidPath also creates the folder if it is
                                // missing, so false here means a bad drive form, bad characters or
                                // a failed create.
                                if (!this.IsValidPath(filePath.ToString()))
                                {

                                    prompt_message = new Prompt_Messages(null);
                                    prompt_message.ShowPrompt("Destination directory does not exist.", null);
                                    prompt_message = null;
                                    destination_textbox.Text = string.Empty;
                                    filePath = string.Empty;
                                }

                            }
                        }
                        else
                        {
                            prompt_message = new Prompt_Messages(null);
                            prompt_message.ShowPrompt("Please select destination path to export.", this);
                            prompt_message = null;
                            destination_textbox.Text = string.Empty;
                        }


                    }
                    folder_browser_dialog.Dispose();

                }


                // Runs for both modes. filePath is empty when the dialog was cancelled or a check
                // above failed, and in those cases the text box is not updated.
                try
                {
                    if (!string.IsNullOrEmpty(filePath))
                    {
                        if (isMerge)
                        {
                            // An existing target file is not used directly: its path is replaced
                            // by what ExportProgress.GetNewFilePathIfFileAlreadyExists returns
                            // before it is shown.
                            if (File.Exists(filePath))
                            {
                                filePath = ExportProgress.GetNewFilePathIfFileAlreadyExists(filePath);
                                this.destination_textbox.Text = filePath;
                            }
                            else
                                this.destination_textbox.Text = filePath;

                        }
                        else
                            this.destination_textbox.Text = filePath;
                    }
                }
                catch (Exception)
                {
                    // If that call throws, the originally chosen path is shown instead.
                    this.destination_textbox.Text = filePath;
                }
            }
            catch (Exception ex)
            {
                // Catches anything else thrown above, including an invalid Filter string.
                m_LogObj.LogError(CLASS_NAME, "browse_btn_Click", ex);
            }


        }

        /// <summary>
        /// This method call when the user clicks the Ok Button.It checks the path entered in the text box whether the path contains "\\" or not.If this path exists or not
        /// </summary>
        /// <param name="sender">contains the object</param>
        /// <param name="e">contains the EventArgs</param>
        private void ok_btn_Click_1(object sender, EventArgs e)
        {
            // The text box is read again, so a path typed by hand gets the same checks as one
            // picked through Browse.
            string filePath = destination_textbox.Text.ToString();
            // Captured before any checks run; it decides the final value of isMerge at the end of
            // the handler.
            bool mergeVisible = merge_chckbox.Visible;

            // The split size is written to Common.PST_MAX_SIZE before the path is checked, so it
            // changes even if the path is then rejected. When splitting is off, the size falls
            // back to Common.MAX_SPLIT_LIMIT.
            try
            {

                // Calculate Split Size here

                if (split_pst_checkbox.Checked)
                    CalculateSplitSize();
                else
                    Common.PST_MAX_SIZE = Common.MAX_SPLIT_LIMIT;

                // This early return also skips the isMerge update at the end of the handler.
                if (string.IsNullOrEmpty(filePath))
                {
                    prompt_message = new Prompt_Messages(null);
                    prompt_message.ShowPrompt("Please select destination path to export.", this);
                    prompt_message = null;
                    return;

                }

                // UNC paths and mapped network drives take this branch. All other paths must pass
                // IsValidPath, which may create a local folder in folder mode.
                if (IsNetworkPath(filePath))
                {
                    // File.GetAttributes throws for a path that does not exist, and the outer
                    // catch turns that into the "does not exist" prompt. With the merge box
                    // unchecked, an existing file path still falls through to the file branch
                    // below.
                    if (!merge_chckbox.Checked && (File.GetAttributes(filePath.ToString()) & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        DirectoryInfo dir = new DirectoryInfo(filePath);
                        if (Directory.Exists(dir.FullName))
                        {
                            this.Destination_Path = dir.FullName;
                            // Close does not end this handler, so PASS is set before the caller
                            // regains control.
                            this.Close();
                            this.PASS = true;
                        }
                        else
                        {
                            prompt_message = new Prompt_Messages(null);
                            prompt_message.ShowPrompt("Directory not present/could not have access.", this);
                            prompt_message = null;
                            destination_textbox.Text = string.Empty;
                            this.Destination_Path = string.Empty;
                        }
                    }
                    else
                    {
                        // Rebuilds the path as folder plus file name. Null means the input was
                        // empty, the PST writer's name lacks ".pst", or an exception occurred.
                        string filename = ValidateNetworkFileName(filePath);

                        if (!string.IsNullOrEmpty(filename))
                        {
                            string extension = string.Empty;
                            string file_name = string.Empty;
                            string directory = string.Empty;


                            // Splits the name into extension, base name and folder. For a non-PST
                            // writer the extension stays empty and so fails the check below.
                            ValidateFileName(filename, out extension, out file_name, out directory);

                            // The comparison ignores case: "\\srv\share\a.PST" passes with ".PST",
                            // while "a.pst.bak" yields ".pst.bak" and is rejected.
                            if (extension.ToLower() != ".pst".ToLower())
                            {
                                prompt_message = new Prompt_Messages(null);
                                prompt_message.ShowPrompt("Destination directory does not exist.", this);
                                prompt_message = null;
                                destination_textbox.Text = string.Empty;
                                this.Destination_Path = string.Empty;
                            }
                            else
                            {
                                // Joined with a single backslash; TrimEnd stops a doubled
                                // separator when the folder already ends with one.
                                this.Destination_Path = directory.TrimEnd(new char[] { '\\' }) + "\\" + file_name + extension;
                                this.Close();
                                this.PASS = true;
                            }

                        }
                        else
                        {
                            // filePath was already checked as non-empty above, so a null name here
                            // always leads to the "Invalid path" prompt.
                            if (string.IsNullOrEmpty(filePath))
                            {
                                prompt_message = new Prompt_Messages(null);
                                prompt_message.ShowPrompt("Please select destination path to export.", this);
                                prompt_message = null;
                                destination_textbox.Text = "";
                                this.Destination_Path = string.Empty;

                            }
                            else
                            {
                                prompt_message = new Prompt_Messages(null);
                                prompt_message.ShowPrompt("Invalid path, please provide path again.", this);
                                prompt_message = null;
                                destination_textbox.Text = string.Empty;
                                this.Destination_Path = string.Empty;
                            }
                        }
                    }



                }
                else if (IsValidPath(filePath))
                {
                    // Local path that passed IsValidPath. In folder mode that method has already
                    // created a missing folder, so GetAttributes finds a directory here.
                    if (!merge_chckbox.Checked && (File.GetAttributes(filePath) & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        DirectoryInfo dir = new DirectoryInfo(filePath);
                        if (Directory.Exists(dir.FullName))
                        {
                            this.Destination_Path = dir.FullName;
                            this.Close();
                            this.PASS = true;
                        }
                        else
                        {
                            prompt_message = new Prompt_Messages(null);
                            prompt_message.ShowPrompt("Destination directory does not exist.", this);
                            prompt_message = null;
                            destination_textbox.Text = "";
                            this.Destination_Path = string.Empty;
                        }
                    }
                    else
                    {
                        // Local file targets are taken as typed, without the rebuild used for
                        // network names.
                        string filename = filePath;

                        if (!string.IsNullOrEmpty(filename))
                        {
                            string extension = string.Empty;
                            string file_name = string.Empty;
                            string directory = string.Empty;

                            // Same split as in the network branch, but here the parts are joined
                            // with Path.Combine.
                            ValidateFileName(filename, out extension, out file_name, out directory);

                            if (extension.ToLower() != ".pst".ToLower())
                            {
                                prompt_message = new Prompt_Messages(null);
                                prompt_message.ShowPrompt("Destination directory does not exist.", this);
                                prompt_message = null;
                                destination_textbox.Text = "";
                            }
                            else
                            {
                                // Example: "C:\Out\a.pst.pst" splits into folder "C:\Out", name
                                // "a" and extension ".pst", giving "C:\Out\a.pst".
                                this.Destination_Path = Path.Combine(directory, file_name + extension);
                                this.Close();
                                this.PASS = true;
                            }

                        }
                        else
                        {
                            prompt_message = new Prompt_Messages(null);
                            prompt_message.ShowPrompt("Please select destination path to export.", this);
                            prompt_message = null;
                            destination_textbox.Text = "";
                        }
                    }

                }
                else
                {
                    // Neither a network path nor a valid local one: wrong drive form, bad
                    // characters, or a folder that could not be created.
                    prompt_message = new Prompt_Messages(null);
                    prompt_message.ShowPrompt("Destination directory does not exist.", this);
                    prompt_message = null;
                    destination_textbox.Text = "";
                }
                // Runs after every outcome except the empty-path return and exceptions. While the
                // merge box is hidden, isMerge is forced to true; otherwise it follows the box.
                if (!mergeVisible)
                {
                    this.isMerge = true;
                }
                else
                    this.isMerge = merge_chckbox.Checked;



            }
            catch (Exception ex)
            {

                // Also catches GetAttributes failing on a missing path, which is why the message
                // speaks of a missing directory.
                m_LogObj.LogError(CLASS_NAME, "ok_btn_Click_1", ex);
                prompt_message = new Prompt_Messages(null);
                prompt_message.ShowPrompt("Destination directory does not exist.", this);
                prompt_message = null;
                destination_textbox.Text = string.Empty;
                this.Destination_Path = string.Empty;

            }


        }


        /// <summary>
        /// Example: "\\srv\share\out.pst" gives the file name "out.pst". The DirectoryInfo full
        /// name contains that name, so the folder becomes "\\srv\share" and the result is
        /// "\\srv\share\out.pst". Any exception is logged and gives null.
        /// </summary>
        private string ValidateNetworkFileName(string Destination)
        {
            string name = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(Destination)) return null;
                DirectoryInfo dir_info = null;

                dir_info = new DirectoryInfo(Destination);

                string FileName = Path.GetFileName(Destination);

                if (m_Writer == Writers.PST)
                {
                    if (!FileName.ToLower().Contains(".pst".ToLower()))
                    {
                        return null;
                    }
                }

                string directory = dir_info.FullName;

                if (directory.Contains(FileName))
                {
                    directory = Path.GetDirectoryName(Destination);
                }


                name = directory.TrimEnd(new char[] { '\\' }) + "\\" + FileName;

            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ValidateNetworkFileName", ex);
                return null;
            }
            return name;
        }

        /// <summary>
        /// This method will check if a valid folder path contains.
        /// </summary>
        /// <param name="path">contains the path</param>
        /// <returns>returns true or false</returns>       
        private bool IsValidPath(string path)
        {

            try
            {
                // Accepts only rooted paths: the first three characters must be a letter, a colon
                // and a backslash (as in "C:\"), or they must start with "/". Anything shorter
                // than three characters makes Substring throw, and the catch turns that into
                // false.
                if (string.IsNullOrEmpty(path)) return false;
                Regex driveCheck = new Regex(@"^([a-zA-Z]:\\$|/)");
                if (driveCheck.IsMatch(path.Substring(0, 3)))
                {

                }
                else
                {
                    return false;
                }

                // GetFullPath resolves "." and ".." segments, and the drive check is repeated on
                // the resolved path.
                DirectoryInfo dirs = new DirectoryInfo(Path.GetFullPath(path));

                path = dirs.FullName;

                driveCheck = new Regex(@"^([a-zA-Z]:\\$|/)");
                if (driveCheck.IsMatch(path.Substring(0, 3)))
                {


                }
                else
                {
                    return false;
                }

                // After the three-character root, the rest is rejected if it holds any invalid
                // path character, or ':', '?', '*', '"', or '/' on Windows. For example,
                // "C:\Out:1" fails on its second colon.
                string strTheseAreInvalidFileNameChars = new string(Path.GetInvalidPathChars());
                strTheseAreInvalidFileNameChars += @":?*" + "\"" + (Path.DirectorySeparatorChar == '\\' ? "/" : "");

                Regex containsABadCharacter = new Regex("[" + Regex.Escape(strTheseAreInvalidFileNameChars) + "]");

                if (containsABadCharacter.IsMatch(path.Substring(3, path.Length - 3)))
                    return false;
                // Side effect: in folder mode a missing folder is created here, so calling this
                // method can change the disk.
                if (!merge_chckbox.Checked)
                {
                    if ((!(Directory.Exists(path))))
                    {
                        DirectoryInfo dir_info = Directory.CreateDirectory(path);

                        if (!dir_info.Exists)
                        {
                            return false;
                        }

                    }
                }

            }

            catch (Exception ex)
            {
                // Covers paths that are too short, GetFullPath errors, and failed or denied folder
                // creation.
                m_LogObj.LogError(CLASS_NAME, "IsValidPath", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A path that starts with a backslash counts as network (UNC style); otherwise the drive
        /// type of its root decides. Null input or a root that DriveInfo rejects is logged and
        /// gives false.
        /// </summary>
        public bool IsNetworkPath(string path)
        {
            bool isNetworkPath = false;

            try
            {



                if (!path.StartsWith("\\"))
                {
                    string rootLocation = Path.GetPathRoot(path);
                    DriveInfo driveInfo = new DriveInfo(rootLocation);
                    isNetworkPath = (driveInfo.DriveType == DriveType.Network);
                }
                else
                    return true;
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "IsNetworkPath", ex);
            }

            return isNetworkPath;


        }

        /// <summary>
        /// Fills in the extension, base name and folder for the OK handler. All three start empty,
        /// and on a failure the error is logged and any values already set are kept.
        /// </summary>
        private void ValidateFileName(string dest_filename, out string extension, out string file_name, out string directory)
        {
            extension = string.Empty;
            file_name = string.Empty;
            directory = string.Empty;

            try
            {
                try
                {
                    if (m_Writer == Writers.PST)
                    {
                        // Only a lowercase ".pst" is looked for here, so "a.PST" gets the ".pst"
                        // default. For "a.pst" the extension runs from the last ".pst" to the end
                        // of the string.
                        if (dest_filename.Contains(".pst"))
                            extension = dest_filename.Substring(dest_filename.LastIndexOf(".pst", StringComparison.OrdinalIgnoreCase));

                        if (string.IsNullOrEmpty(extension))
                        {
                            extension = ".pst";
                        }
                    }

                }
                catch (Exception)
                {
                }

                file_name = Path.GetFileNameWithoutExtension(dest_filename);
                directory = Path.GetDirectoryName(dest_filename);

                // Strips repeated ".pst" endings, so "a.pst.pst" ends as "a".
                file_name = extensionRemover(file_name, extension);


            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ValidateFileName", ex);
            }

        }

        /// <summary>
        /// Works by recursion: it strips the last extension and repeats while the result still
        /// contains the given extension. Trace: "a.pst.pst" becomes "a.pst", which contains ".pst",
        /// so it recurses and returns "a". Each call removes one dot-suffix, so it ends, and an
        /// empty extension stops after one strip.
        /// </summary>
        private string extensionRemover(string file_name, string extension)
        {
            string result = string.Empty;
            string without_extension_file_name = Path.GetFileNameWithoutExtension(file_name);
            if (!string.IsNullOrEmpty(extension) && without_extension_file_name.Contains(extension))
            {
                result = extensionRemover(Path.GetFileNameWithoutExtension(file_name), extension);
            }
            else
                result = without_extension_file_name;
            return result;
        }

        /// <summary>
        /// Designer-wired; clears the path alongside the constructor's CheckStateChanged handler.
        /// </summary>
        private void merge_chckbox_CheckedChanged(object sender, EventArgs e)
        {
            this.destination_textbox.Text = "";
        }

        private void rbtnfolderhierarchy_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbtnfolderhierarchy.Checked)
            {
                isSingleFolder = false;
            }
            else
            {
                isSingleFolder = true;
            }
        }

        /// <summary>
        /// Both radio handlers fire on each switch and set the same value, so isSingleFolder ends
        /// up consistent whichever handler runs last.
        /// </summary>
        private void rbtnsinglefolder_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbtnsinglefolder.Checked)
            {
                isSingleFolder = true;
            }
            else
            {
                isSingleFolder = false;
            }
        }

        /// <summary>
        /// Clamps the typed value to the range of the chosen unit, 100 to 51200 MB (50 GB) or 1 to
        /// 50 GB, then refreshes the stored split size. The reference comparison with "MB" matches
        /// because the combo box item is the same interned literal.
        /// </summary>
        private void split_numeric_size_Validated(object sender, EventArgs e)
        {
            if (Size_type_listbox.SelectedItem == (object)"MB")
            {
                if (split_numeric_size.Value > 51200)
                {
                    split_numeric_size.Value = 51200;
                }
                else if (split_numeric_size.Value < 100)
                {
                    split_numeric_size.Value = 100;
                }
            }
            else
            {
                if (split_numeric_size.Value > 50)
                {
                    split_numeric_size.Value = 50;
                }
                else if (split_numeric_size.Value < 1)
                {
                    split_numeric_size.Value = 1;
                }

            }
            CalculateSplitSize();
        }

        /// <summary>
        /// The split inputs can be edited only while splitting is checked; when it is unchecked, OK
        /// stores the default limit instead.
        /// </summary>
        private void split_pst_checkbox_CheckedChanged(object sender, EventArgs e)
        {
            if (split_pst_checkbox.Checked)
            {
                split_numeric_size.Enabled = true;
                Size_type_listbox.Enabled = true;
            }
            else
            {
                split_numeric_size.Enabled = false;
                Size_type_listbox.Enabled = false;
            }
        }


        /// <summary>
        /// Non-PST writers get no split panel: the OK button moves into its place and the form
        /// shrinks. For PST the unit defaults to index 0, "GB", which matches the designer range of
        /// 1 to 50.
        /// </summary>
        private void DestinationForm_Load(object sender, EventArgs e)
        {
            if (m_Writer != Writers.PST)
            {
                split_count_setting_panel.Visible = false;
                ok_btn.Location = new System.Drawing.Point(459, 116);
                this.Size = new System.Drawing.Size(556, 172);
                ok_btn.SendToBack();
                ok_btn.Visible = true;
            }
            else
            {
                if (Size_type_listbox != null)
                {
                    Size_type_listbox.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Changes the range only while splitting is on. The selection made during Load, with
        /// splitting still off, leaves the designer range in place.
        /// </summary>
        private void Size_type_listbox_SelectedValueChanged(object sender, EventArgs e)
        {

            if (split_pst_checkbox.Checked)
            {
                if (Size_type_listbox.SelectedItem == (object)"MB")
                {
                    // Minimum is raised first, and NumericUpDown then lifts Maximum and Value to
                    // at least 100 before Maximum widens to 51200.
                    split_numeric_size.Minimum = 100;
                    split_numeric_size.Maximum = 51200;
                }
                else
                {
                    // Lowering Minimum first and resetting Value to 1 before shrinking Maximum
                    // keeps Minimum ≤ Value ≤ Maximum at every step.
                    split_numeric_size.Minimum = 1;
                    split_numeric_size.Value = split_numeric_size.Minimum;
                    split_numeric_size.Maximum = 50;
                }

                CalculateSplitSize();
            }
        }

        /// <summary>
        /// The unit is picked by size, not by the combo box: values of 100 or more count as MB less
        /// 100 KB, and smaller values count as GB less 100 MB. For example, 500 gives 524,288,000 −
        /// 102,400 = 524,185,600 bytes, and 2 gives 2,147,483,648 − 104,857,600 = 2,042,626,048
        /// bytes.
        /// </summary>
        private void CalculateSplitSize()
        {

            long SplitSize = 0;

            decimal numericValue = decimal.Round(split_numeric_size.Value);

            if (numericValue >= 100)
            {
                long reduceValue = (1024 * 100);
                SplitSize = ((long)numericValue * 1024L * 1024L) - reduceValue;
            }
            else
            {
                long reduceValue = (100 * (1024 * 1024));
                SplitSize = ((long)numericValue * 1024L * 1024L * 1024L) - reduceValue;
            }

            // PST_MAX_SIZE changes only when the value lies inside the control's current range and
            // is not above Common.MAX_SPLIT_LIMIT; otherwise the previous size stays.
            if ((numericValue <= 0) || (numericValue > Common.MAX_SPLIT_LIMIT) || (numericValue > split_numeric_size.Maximum) || (numericValue < split_numeric_size.Minimum))
            {
                // do nothing                
            }
            else
                Common.PST_MAX_SIZE = SplitSize;
        }

        /// <summary>
        /// Disposes the designer components only on explicit disposal, then lets Form release its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates, lays out and wires up every control. The split inputs start disabled, the merge
        /// box, radio buttons and Adv Settings button start hidden, and the split range starts at 1
        /// to 50 to match the default GB unit.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DestinationForm));
            destination_textbox = new TextBox();
            label1 = new Label();
            merge_chckbox = new CheckBox();
            browse_btn = new Button();
            group_box = new GroupBox();
            btn_AdvSettings = new Button();
            rbtnsinglefolder = new RadioButton();
            rbtnfolderhierarchy = new RadioButton();
            ok_btn = new Button();
            split_count_setting_panel = new GroupBox();
            Size_type_listbox = new ComboBox();
            default_pst_size_label = new Label();
            split_numeric_size = new NumericUpDown();
            split_pst_checkbox = new CheckBox();
            group_box.SuspendLayout();
            split_count_setting_panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)split_numeric_size).BeginInit();
            SuspendLayout();
            // 
            // destination_textbox
            // 
            destination_textbox.Location = new Point(135, 23);
            destination_textbox.Name = "destination_textbox";
            destination_textbox.Size = new Size(308, 20);
            destination_textbox.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label1.Location = new Point(6, 26);
            label1.Name = "label1";
            label1.Size = new Size(125, 15);
            label1.TabIndex = 1;
            label1.Text = "Destination Path : ";
            // 
            // merge_chckbox
            // 
            merge_chckbox.AutoSize = true;
            merge_chckbox.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            merge_chckbox.Location = new Point(9, 63);
            merge_chckbox.Name = "merge_chckbox";
            merge_chckbox.Size = new Size(154, 17);
            merge_chckbox.TabIndex = 2;
            merge_chckbox.Text = "Create single (.pst) file";
            merge_chckbox.UseVisualStyleBackColor = true;
            merge_chckbox.Visible = false;
            merge_chckbox.CheckedChanged += new EventHandler(merge_chckbox_CheckedChanged);
            // 
            // browse_btn
            // 
            browse_btn.FlatStyle = FlatStyle.Flat;
            browse_btn.Font = new Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            browse_btn.Location = new Point(449, 22);
            browse_btn.Name = "browse_btn";
            browse_btn.Size = new Size(83, 23);
            browse_btn.TabIndex = 3;
            browse_btn.Text = "Browse";
            browse_btn.UseVisualStyleBackColor = true;
            browse_btn.Click += new EventHandler(browse_btn_Click);
            // 
            // group_box
            // 
            group_box.Controls.Add(btn_AdvSettings);
            group_box.Controls.Add(rbtnsinglefolder);
            group_box.Controls.Add(rbtnfolderhierarchy);
            group_box.Controls.Add(browse_btn);
            group_box.Controls.Add(merge_chckbox);
            group_box.Controls.Add(destination_textbox);
            group_box.Controls.Add(label1);
            group_box.Location = new Point(6, 2);
            group_box.Name = "group_box";
            group_box.Size = new Size(540, 108);
            group_box.TabIndex = 5;
            group_box.TabStop = false;
            group_box.Text = "Settings";
            // 
            // btn_AdvSettings
            // 
            btn_AdvSettings.FlatStyle = FlatStyle.Flat;
            btn_AdvSettings.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            btn_AdvSettings.Location = new Point(438, 63);
            btn_AdvSettings.Name = "btn_AdvSettings";
            btn_AdvSettings.Size = new Size(94, 24);
            btn_AdvSettings.TabIndex = 8;
            btn_AdvSettings.Text = "Adv Settings";
            btn_AdvSettings.UseVisualStyleBackColor = true;
            btn_AdvSettings.Visible = false;
            btn_AdvSettings.Click += new EventHandler(btn_AdvSettings_Click);
            // 
            // rbtnsinglefolder
            // 
            rbtnsinglefolder.AutoSize = true;
            rbtnsinglefolder.Font = new Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            rbtnsinglefolder.Location = new Point(9, 85);
            rbtnsinglefolder.Name = "rbtnsinglefolder";
            rbtnsinglefolder.Size = new Size(230, 17);
            rbtnsinglefolder.TabIndex = 5;
            rbtnsinglefolder.Text = "Import All Messages in Single Folder";
            rbtnsinglefolder.UseVisualStyleBackColor = true;
            rbtnsinglefolder.Visible = false;
            rbtnsinglefolder.CheckedChanged += new EventHandler(rbtnsinglefolder_CheckedChanged);
            // 
            // rbtnfolderhierarchy
            // 
            rbtnfolderhierarchy.AutoSize = true;
            rbtnfolderhierarchy.Checked = true;
            rbtnfolderhierarchy.Font = new Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            rbtnfolderhierarchy.Location = new Point(9, 62);
            rbtnfolderhierarchy.Name = "rbtnfolderhierarchy";
            rbtnfolderhierarchy.Size = new Size(312, 17);
            rbtnfolderhierarchy.TabIndex = 4;
            rbtnfolderhierarchy.TabStop = true;
            rbtnfolderhierarchy.Text = "Import All Messages and Maintain Folder Hierarchy";
            rbtnfolderhierarchy.UseVisualStyleBackColor = true;
            rbtnfolderhierarchy.Visible = false;
            rbtnfolderhierarchy.CheckedChanged += new EventHandler(rbtnfolderhierarchy_CheckedChanged);
            // 
            // ok_btn
            // 
            ok_btn.FlatStyle = FlatStyle.Flat;
            ok_btn.Font = new Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            ok_btn.Location = new Point(460, 171);
            ok_btn.Name = "ok_btn";
            ok_btn.RightToLeft = RightToLeft.No;
            ok_btn.Size = new Size(86, 24);
            ok_btn.TabIndex = 6;
            ok_btn.Text = "OK";
            ok_btn.UseVisualStyleBackColor = true;
            ok_btn.Click += new EventHandler(ok_btn_Click_1);
            // 
            // split_count_setting_panel
            // 
            split_count_setting_panel.Controls.Add(Size_type_listbox);
            split_count_setting_panel.Controls.Add(default_pst_size_label);
            split_count_setting_panel.Controls.Add(split_numeric_size);
            split_count_setting_panel.Controls.Add(split_pst_checkbox);
            split_count_setting_panel.Location = new Point(6, 116);
            split_count_setting_panel.Name = "split_count_setting_panel";
            split_count_setting_panel.Size = new Size(540, 49);
            split_count_setting_panel.TabIndex = 7;
            split_count_setting_panel.TabStop = false;
            split_count_setting_panel.Text = "PST Split Option";
            // 
            // Size_type_listbox
            // 
            Size_type_listbox.DropDownStyle = ComboBoxStyle.DropDownList;
            Size_type_listbox.Enabled = false;
            Size_type_listbox.FormattingEnabled = true;
            Size_type_listbox.Items.AddRange(new object[] { "GB", "MB" });
            Size_type_listbox.Location = new Point(186, 19);
            Size_type_listbox.MaxDropDownItems = 2;
            Size_type_listbox.Name = "Size_type_listbox";
            Size_type_listbox.Size = new Size(45, 21);
            Size_type_listbox.TabIndex = 4;
            Size_type_listbox.SelectedValueChanged += new EventHandler(Size_type_listbox_SelectedValueChanged);
            // 
            // default_pst_size_label
            // 
            default_pst_size_label.AutoSize = true;
            default_pst_size_label.Location = new Point(237, 21);
            default_pst_size_label.Name = "default_pst_size_label";
            default_pst_size_label.Size = new Size(251, 13);
            default_pst_size_label.TabIndex = 3;
            default_pst_size_label.Text = "* By default split size would be 50 GB if not selected";
            default_pst_size_label.Click += new EventHandler(default_pst_size_label_Click);
            // 
            // split_numeric_size
            // 
            split_numeric_size.Enabled = false;
            split_numeric_size.Location = new Point(93, 20);
            split_numeric_size.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            split_numeric_size.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            split_numeric_size.Name = "split_numeric_size";
            split_numeric_size.Size = new Size(90, 20);
            split_numeric_size.TabIndex = 1;
            split_numeric_size.Value = new decimal(new int[] { 1, 0, 0, 0 });
            split_numeric_size.KeyDown += new KeyEventHandler(split_numeric_size_KeyDown);
            split_numeric_size.KeyPress += new KeyPressEventHandler(split_numeric_size_KeyPress);
            split_numeric_size.Validated += new EventHandler(split_numeric_size_Validated);
            // 
            // split_pst_checkbox
            // 
            split_pst_checkbox.AutoSize = true;
            split_pst_checkbox.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            split_pst_checkbox.Location = new Point(11, 21);
            split_pst_checkbox.Name = "split_pst_checkbox";
            split_pst_checkbox.Size = new Size(83, 17);
            split_pst_checkbox.TabIndex = 0;
            split_pst_checkbox.Text = "Split PST ";
            split_pst_checkbox.UseVisualStyleBackColor = true;
            split_pst_checkbox.CheckedChanged += new EventHandler(split_pst_checkbox_CheckedChanged);
            // 
            // DestinationForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new Size(550, 201);
            Controls.Add(split_count_setting_panel);
            Controls.Add(group_box);
            Controls.Add(ok_btn);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = CLASS_NAME;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Browse Destination Path";
            Load += DestinationForm_Load;
            group_box.ResumeLayout(false);
            group_box.PerformLayout();
            split_count_setting_panel.ResumeLayout(false);
            split_count_setting_panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)split_numeric_size).EndInit();
            ResumeLayout(false);

        }

        private void split_numeric_size_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Only the characters '0' to '9' (codes 48 to 57) reach the control; any other character
        /// is dropped by marking it handled.
        /// </summary>
        private void split_numeric_size_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < 48 || e.KeyChar > 57)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The form is disabled while the Advance_Settings dialog is open and enabled again after
        /// it closes; any exception is ignored.
        /// </summary>
        private void btn_AdvSettings_Click(object sender, EventArgs e)
        {
            try
            {
                Enabled = false;
                Advance_Settings adv_settings_obj = new Advance_Settings();
                adv_settings_obj.ShowDialog();
                Enabled = true;
            }
            catch (Exception)
            {
                //ignore the exception
            }
        }

        private void default_pst_size_label_Click(object sender, EventArgs e)
        {

        }
    }
}
