using System.Globalization;
using System.Windows.Forms;
using CommonResources.Properties;

namespace TRANSLATE
{
    /// <summary>
    /// Strings of CommonResources.Properties.Resources in the current language.
    /// </summary>
    public class Translate
    {
        private CultureInfo language = CultureInfo.CurrentUICulture;

        /// <summary>
        /// language: a culture name such as "en" or "it".
        /// </summary>
        public void SetLanguage(string language)
        {
            this.language = new CultureInfo(language);
        }

        /// <summary>
        /// The key's string in the current language, or the key itself where there is none.
        /// </summary>
        public string GetString(string IDS)
        {
            return Lookup(IDS) ?? IDS;
        }

        private string Lookup(string IDS)
        {
            return string.IsNullOrEmpty(IDS) ? null : Resources.ResourceManager.GetString(IDS, language);
        }

        /// <summary>
        /// Gives each control of each open form whose Tag is a key of the strings that string.
        /// </summary>
        public void TranslateAll()
        {
            foreach (Form form in Application.OpenForms)
                TranslateControls(form.Controls);
        }

        private void TranslateControls(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                string text = Lookup(control.Tag as string);
                if (text != null)
                    control.Text = text;
                TranslateControls(control.Controls);
            }
        }

        public void ErrorMessage(string text)
        {
            MessageBox.Show(GetString(text), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public DialogResult QuestionMessage(string IDS)
        {
            return MessageBox.Show(GetString(IDS), "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
