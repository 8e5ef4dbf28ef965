/*
 * Keeps the program's per-user options between runs as typed properties over
 * ApplicationSettingsBase's string-keyed store: booleans, two dates, strings and integers. Each
 * property reads and writes this[key], with the key spelled as its own name. Its attributes make
 * it user-scoped, and most give a default as text. Callers share the one instance in Default,
 * change properties in memory and then call Save, which first reassigns every loaded value so that
 * all of them are written out.
 */
using System.Configuration;

namespace Subiekt_excel_import.Properties
{
    /// <summary>
    /// The user's settings, kept between runs; defaults are UstawieniaUI's initializers and the mail
    /// window's designer values.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the new instance so its members can be used from several threads. The
        /// initializer runs once, so every caller works on this same object and sees the others'
        /// unsaved changes.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Mono writes a value never assigned since loading as empty, so an unassigned string would
        /// come back as "" instead of its default: every value is assigned before saving.
        /// </summary>
        public override void Save()
        {
            // Reading PropertyValue gives the loaded or default value. Assigning it back marks the
            // entry as changed and no longer using its default, so the provider writes it. Only
            // entries already in PropertyValues are touched.
            foreach (SettingsPropertyValue wartosc in PropertyValues)
                wartosc.PropertyValue = wartosc.PropertyValue;
            // Runs after the loop, so the provider sees every entry marked as set when it
            // serializes them.
            base.Save();
        }

        /// <summary>
        /// UserScopedSetting stores the value per user and allows it to be set and saved. When the
        /// user has no saved value, DefaultSettingValue's text is converted to the property's type,
        /// so "False" becomes false.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UI_DokFS
        {
            // The key must be a defined setting's name, here the property's own. A key that is not
            // one throws SettingsPropertyNotFoundException, so renaming a property means renaming
            // its key too.
            get { return (bool)this["UI_DokFS"]; }
            set { this["UI_DokFS"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UI_DokPA
        {
            get { return (bool)this["UI_DokPA"]; }
            set { this["UI_DokPA"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UI_DokFZ
        {
            get { return (bool)this["UI_DokFZ"]; }
            set { this["UI_DokFZ"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UI_DokWZ
        {
            get { return (bool)this["UI_DokWZ"]; }
            set { this["UI_DokWZ"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UI_DokPZ
        {
            get { return (bool)this["UI_DokPZ"]; }
            set { this["UI_DokPZ"] = value; }
        }

        /// <summary>
        /// Neither date carries a DefaultSettingValue, so this class gives them no starting value
        /// of its own.
        /// </summary>
        [UserScopedSetting]
        public System.DateTime UI_DataFrom
        {
            get { return (System.DateTime)this["UI_DataFrom"]; }
            set { this["UI_DataFrom"] = value; }
        }

        [UserScopedSetting]
        public System.DateTime UI_DateTo
        {
            get { return (System.DateTime)this["UI_DateTo"]; }
            set { this["UI_DateTo"] = value; }
        }

        /// <summary>
        /// UI_PokazujZWywolanymSkutkiem, UI_UsunRwPw and UI_ProbujZapisac are the flags that
        /// default to true; every other flag starts false.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UI_PokazujZWywolanymSkutkiem
        {
            get { return (bool)this["UI_PokazujZWywolanymSkutkiem"]; }
            set { this["UI_PokazujZWywolanymSkutkiem"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UI_Logi_EmailWysylaj
        {
            get { return (bool)this["UI_Logi_EmailWysylaj"]; }
            set { this["UI_Logi_EmailWysylaj"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("biuro@mojafirma.pl")]
        public string UI_Logi_Email
        {
            get { return (string)this["UI_Logi_Email"]; }
            set { this["UI_Logi_Email"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UI_Logi_PlikZapisuj
        {
            get { return (bool)this["UI_Logi_PlikZapisuj"]; }
            set { this["UI_Logi_PlikZapisuj"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("C://logi.txt")]
        public string UI_Logi_PlikSciezka
        {
            get { return (string)this["UI_Logi_PlikSciezka"]; }
            set { this["UI_Logi_PlikSciezka"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UI_TrybAuto
        {
            get { return (bool)this["UI_TrybAuto"]; }
            set { this["UI_TrybAuto"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("12")]
        public int UI_TrybAutoCoIle
        {
            get { return (int)this["UI_TrybAutoCoIle"]; }
            set { this["UI_TrybAutoCoIle"] = value; }
        }

        /// <summary>
        /// UI_Magazyn, like the dates, has no default text here.
        /// </summary>
        [UserScopedSetting]
        public string UI_Magazyn
        {
            get { return (string)this["UI_Magazyn"]; }
            set { this["UI_Magazyn"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UI_TylkoZaznaczone
        {
            get { return (bool)this["UI_TylkoZaznaczone"]; }
            set { this["UI_TylkoZaznaczone"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UI_UsunRwPw
        {
            get { return (bool)this["UI_UsunRwPw"]; }
            set { this["UI_UsunRwPw"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UI_ProbujZapisac
        {
            get { return (bool)this["UI_ProbujZapisac"]; }
            set { this["UI_ProbujZapisac"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UI_PomijajRezerwacje
        {
            get { return (bool)this["UI_PomijajRezerwacje"]; }
            set { this["UI_PomijajRezerwacje"] = value; }
        }

        /// <summary>
        /// Both settings hold names and default to the same text, which the test database lists as
        /// a document category's Nazwa.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("Domyślna")]
        public string UI_KatRW
        {
            get { return (string)this["UI_KatRW"]; }
            set { this["UI_KatRW"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Domyślna")]
        public string UI_KatPW
        {
            get { return (string)this["UI_KatPW"]; }
            set { this["UI_KatPW"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UI_PrzenosWartoscRwNaPw
        {
            get { return (bool)this["UI_PrzenosWartoscRwNaPw"]; }
            set { this["UI_PrzenosWartoscRwNaPw"] = value; }
        }

        /// <summary>
        /// The UI_Mail settings start from placeholder text and numbers and are saved like the
        /// rest, each under its own name.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("smtp.mojadomena.pl")]
        public string UI_MailSerwer
        {
            get { return (string)this["UI_MailSerwer"]; }
            set { this["UI_MailSerwer"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("kontakt@mojadomena.pl")]
        public string UI_MailAdres
        {
            get { return (string)this["UI_MailAdres"]; }
            set { this["UI_MailAdres"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("kontakt@mojadomena.pl")]
        public string UI_MailUzytkownik
        {
            get { return (string)this["UI_MailUzytkownik"]; }
            set { this["UI_MailUzytkownik"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("admin")]
        public string UI_MailHaslo
        {
            get { return (string)this["UI_MailHaslo"]; }
            set { this["UI_MailHaslo"] = value; }
        }

        /// <summary>
        /// Integer defaults are text too: "587" here and "12" above are parsed to int when no saved
        /// value exists.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("587")]
        public int UI_MailPort
        {
            get { return (int)this["UI_MailPort"]; }
            set { this["UI_MailPort"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UI_MailSSL
        {
            get { return (bool)this["UI_MailSSL"]; }
            set { this["UI_MailSSL"] = value; }
        }
    }
}
