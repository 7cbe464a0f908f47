/*
 * Edits the values held in SettingsStore through a dialog. The constructor sets the four preview
 * clip sources and fills the combo box, then LoadSettingsIntoControls copies the stored values
 * into the controls. OK writes the controls back and saves them, while Cancel and Escape close
 * without writing. Reset only changes the controls, so its defaults reach the store only if OK
 * follows. The sound checkbox gates three option checkboxes through chkSO_Click, which runs after
 * each load, reset and click so their enabled state matches it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace App {
    public sealed partial class SettingsWindow : ChildWindow {
        public SettingsWindow() {
            InitializeComponent();
            
            FirstClip.Source = new Uri(ResourceStrings.ReadString(11634), UriKind.RelativeOrAbsolute);
            SecondClip.Source = new Uri(ResourceStrings.ReadString(11713), UriKind.RelativeOrAbsolute);
            ThirdClip.Source = new Uri(ResourceStrings.ReadString(11796), UriKind.RelativeOrAbsolute);
            FourthClip.Source = new Uri(ResourceStrings.ReadString(11883), UriKind.RelativeOrAbsolute);

            // Item order matters: index 0 stands for OptionTwo true and index 1 for false, both
            // when loading and when saving.
            this.SourceComboBox.Items.Add("English");
            this.SourceComboBox.Items.Add("Deutsch");
            
            LoadSettingsIntoControls();

        }

        public void LoadSettingsIntoControls() {

            if (SettingsStore.OptionTwo)
                this.SourceComboBox.SelectedIndex = 0;
            else
                this.SourceComboBox.SelectedIndex = 1;

            // Level and slider value are inverse: Level 0 gives 1.0, Level 50 gives 0.0, and Level
            // 20 gives 0.6. OKButton_Click reverses this mapping.
            this.VolumeSlider.Value = (50 - SettingsStore.Level) / 50.0;
            this.SoundOnCheckBox.IsChecked = SettingsStore.SoundOn;
            this.OptionOneCheckBox.IsChecked = SettingsStore.OptionFive;
            this.OptionTwoCheckBox.IsChecked = SettingsStore.OptionSix;
            this.OptionThreeCheckBox.IsChecked = SettingsStore.OptionFour;
            this.OptionFourCheckBox.IsChecked = SettingsStore.OptionNine;
            
            chkSO_Click(this.SoundOnCheckBox.IsChecked.Value);
        }

        private void OKButton_Click(object sender, RoutedEventArgs e) {
            // In this host mode a message is shown and DialogResult is left unset, so the dialog
            // stays open and nothing is written.
            if (InstallRecord.Host.Equals(Phase.SimpleModule)) {
                CardUtilities.ShowNextMessage(ResourceStrings.ReadString(13430), ResourceStrings.ReadString(13455));
                return;
            }

            this.DialogResult = true;

            if (SourceComboBox.SelectedIndex == 0)
                SettingsStore.OptionTwo = true;
            else
                SettingsStore.OptionTwo = false;

            // Convert.ToInt32 rounds to the nearest integer with ties to even, so a slider value
            // of 0.55 gives 22.5 and stores 22.
            SettingsStore.Level = Convert.ToInt32(50 - VolumeSlider.Value * 50);

            SettingsStore.SoundOn = SoundOnCheckBox.IsChecked.Value;
            SettingsStore.OptionFive = OptionOneCheckBox.IsChecked.Value;
            SettingsStore.OptionSix = OptionTwoCheckBox.IsChecked.Value;
            SettingsStore.OptionFour = OptionThreeCheckBox.IsChecked.Value;
            SettingsStore.OptionNine = OptionFourCheckBox.IsChecked.Value;
            SettingsStore.SaveSettings(false);
        }
        
        private void CancelButton_Click(object sender, RoutedEventArgs e) {
            this.DialogResult = false;
        }

        private void ResetButton_Click(object sender, RoutedEventArgs e) {
            SourceComboBox.SelectedIndex = 0;
            // Through the conversion in OKButton_Click, 0.5 stores Level 25.
            VolumeSlider.Value = 0.5;
            SoundOnCheckBox.IsChecked = false;
            OptionOneCheckBox.IsChecked = false;
            OptionTwoCheckBox.IsChecked = false;
            OptionThreeCheckBox.IsChecked = false;
            OptionFourCheckBox.IsChecked = false;
            chkSO_Click(false);
        }

        private void chkSO_Click(object sender, RoutedEventArgs e) {
            chkSO_Click(this.SoundOnCheckBox.IsChecked.Value);
        }
        /// <summary>
        /// Only the first three option checkboxes follow the sound setting; OptionFourCheckBox
        /// keeps its enabled state.
        /// </summary>
        private void chkSO_Click(bool enabled) {
            if (enabled) {
                OptionOneCheckBox.IsEnabled = true;
                OptionTwoCheckBox.IsEnabled = true;
                OptionThreeCheckBox.IsEnabled = true;
            }
            else {
                OptionOneCheckBox.IsEnabled = false;
                OptionTwoCheckBox.IsEnabled = false;
                OptionThreeCheckBox.IsEnabled = false;
            }
        }

        private void button2_Click(object sender, RoutedEventArgs e) {
            // Stop before Play restarts the chosen clip from its beginning. If none of the first
            // three radios is checked, the fourth clip plays.
            if (SecondClipRadio.IsChecked.Value) {
                SecondClip.Stop();
                SecondClip.Play();
            }
            else if (FirstClipRadio.IsChecked.Value) {
                FirstClip.Stop();
                FirstClip.Play();
            }
            else if (ThirdClipRadio.IsChecked.Value) {
                ThirdClip.Stop();
                ThirdClip.Play();
            }
            else {
                FourthClip.Stop();
                FourthClip.Play();
            }
        }
        protected override void OnClosed(EventArgs e) {
            base.OnClosed(e);
            // Sets the application's root visual enabled again whenever this window closes.
            Application.Current.RootVisual.SetValue(Control.IsEnabledProperty, true);

        }
        private void ChildWindow_KeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Escape) {
                // Setting DialogResult closes the ChildWindow, so OnClosed also runs after this.
                this.DialogResult = false;
                Application.Current.RootVisual.SetValue(Control.IsEnabledProperty, true);
            }
        }

    }
}
