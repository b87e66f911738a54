using System;
using System.Windows.Forms;
using Dalvato.Go.Constants;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries.Translation;

namespace Dalvato.Tools.LayoutObjectsLibrary.EnvironmentHost
{
    /// <summary>
    /// Central place for message boxes, so captions come from the translation dictionary and icons
    /// stay consistent across the designer.
    /// </summary>
    public static class UIService
    {
        /// <summary>
        /// Affiche un message d'information dans une boîte de dialogue.
        /// </summary>
        /// <param name="message">Message à afficher.</param>
        /// <returns>Résultat (DialogResult) de l'opération.</returns>
        public static DialogResult ShowInfo(string message)
        {
            // The caption is translated on every call, so a change of language applies to the next
            // dialog.
            return MessageBox.Show(message, Translation.Translate(DictionaryConstants.INFORMATION), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Affiche un message d'information dans une boîte de dialogue.
        /// </summary>
        /// <param name="message">Message à afficher.</param>
        /// <param name="buttons">Boutons à afficher dans la boîte de dialogue.</param>
        /// <returns>Résultat (DialogResult) de l'opération.</returns>
        public static DialogResult ShowInfo(string message, MessageBoxButtons buttons)
        {
            return MessageBox.Show(message, Translation.Translate(DictionaryConstants.INFORMATION), buttons, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Affiche un message d'information dans une boîte de dialogue.
        /// </summary>
        /// <param name="message">Message à afficher.</param>
        /// <param name="caption">Titre de la boîte de dialogue.</param>
        /// <param name="buttons">Boutons à afficher dans la boîte de dialogue.</param>
        /// <returns>Résultat (DialogResult) de l'opération.</returns>
        public static DialogResult ShowInfo(string message, string caption, MessageBoxButtons buttons)
        {
            // This overload uses the caption exactly as given, with no translation.
            return MessageBox.Show(message, caption, buttons, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Affiche un message d'avertissement dans une boîte de dialogue.
        /// </summary>
        /// <param name="message">Message à afficher.</param>
        /// <returns>Résultat (DialogResult) de l'opération.</returns>
        public static DialogResult ShowWarning(string message)
        {
            return MessageBox.Show(message, Translation.Translate(DictionaryConstants.WARNING), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Affiche un message d'avertissement dans une boîte de dialogue.
        /// </summary>
        /// <param name="message">Message à afficher.</param>
        /// <param name="buttons">Boutons à afficher dans la boîte de dialogue.</param>
        /// <returns>Résultat (DialogResult) de l'opération.</returns>
        public static DialogResult ShowWarning(string message, MessageBoxButtons buttons)
        {
            return MessageBox.Show(message, Translation.Translate(DictionaryConstants.WARNING), buttons, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Affiche un message d'erreur dans une boîte de dialogue.
        /// </summary>
        /// <param name="message">Message d'erreur à afficher.</param>
        public static void ShowError(string message)
        {
            // ShowError overloads return nothing, so any button choice the user makes is
            // discarded.
            MessageBox.Show(message, Translation.Translate(DictionaryConstants.ERROR), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Affiche un message d'erreur dans une boîte de dialogue.
        /// </summary>
        /// <param name="ex">Exception à afficher.</param>
        public static void ShowError(Exception ex)
        {
            // The stack trace is shown to the user along with the message, which helps with
            // diagnosis from the dialog alone.
            MessageBox.Show($"{ex.Message}{Environment.NewLine}{ex.StackTrace}", Translation.Translate(DictionaryConstants.ERROR), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Affiche un message d'erreur dans une boîte de dialogue.
        /// </summary>
        /// <param name="ex">Exception associée.</param>
        /// <param name="message">Message d'erreur à afficher.</param>
        public static void ShowError(Exception ex, string message)
        {
            MessageBox.Show($"{message}{Environment.NewLine}{ex.Message}{Environment.NewLine}{ex.StackTrace}", Translation.Translate(DictionaryConstants.ERROR), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Affiche un message d'erreur dans une boîte de dialogue avec les paramètres personnalisés.
        /// </summary>
        /// <param name="ex">Exception associée.</param>
        /// <param name="message">Message d'erreur à afficher.</param>
        /// <param name="caption">Titre de la boîte de dialogue.</param>
        /// <param name="buttons">Boutons à afficher dans la boîte de dialogue.</param>
        /// <param name="icon">Icone à afficher dans la boîte de dialogue.</param>
        public static void ShowError(Exception ex, string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // The translated error word is put in front of the message text here, while caption,
            // buttons and icon come from the caller.
            MessageBox.Show(Translation.Translate(DictionaryConstants.ERROR) +
                $": {message}{Environment.NewLine}{ex.Message}{Environment.NewLine}{ex.StackTrace}", caption, buttons, icon);
        }
        
        /// <summary>
        /// Affiche un message dans une boîte de dialogue.
        /// </summary>
        /// <param name="message">Message à afficher.</param>
        public static void ShowMessage(string message)
        {
            // No caption or icon, so the platform defaults apply.
            MessageBox.Show(message);
        }

        /// <summary>
        /// Affiche un message dans une boîte de dialogue.
        /// </summary>
        /// <param name="message">Message à afficher.</param>
        /// <param name="caption">Titre de la boîte de dialogue.</param>
        public static void ShowMessage(string message, string caption)
        {
            MessageBox.Show(message, caption);
        }

        /// <summary>
        /// Affiche un message avec des boutons personnalisés dans une boîte de dialogue.
        /// </summary>
        /// <param name="message">Message à afficher.</param>
        /// <param name="caption">Titre de la boîte de dialogue.</param>
        /// <param name="buttons">Boutons à afficher dans la boîte de dialogue.</param>
        /// <returns>Résultat (DialogResult) de l'opération.</returns>
        public static DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(message, caption, buttons);
        }
    }
}
