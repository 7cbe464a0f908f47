#pragma warning disable 1591

namespace App {
    
    
    public partial class SettingsWindow {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.Label HeadingLabel;
        
        internal System.Windows.Controls.Label CaptionLabel;
        
        internal System.Windows.Controls.ComboBox SourceComboBox;
        
        internal System.Windows.Controls.Label VolumeLabel;
        
        internal System.Windows.Controls.Slider VolumeSlider;
        
        internal System.Windows.Controls.Label SoundOnLabel;
        
        internal System.Windows.Controls.CheckBox SoundOnCheckBox;
        
        internal System.Windows.Controls.CheckBox OptionOneCheckBox;
        
        internal System.Windows.Controls.CheckBox OptionTwoCheckBox;
        
        internal System.Windows.Controls.CheckBox OptionThreeCheckBox;
        
        internal System.Windows.Controls.CheckBox OptionFourCheckBox;
        
        internal System.Windows.Controls.Label NoteLabel;
        
        internal System.Windows.Controls.RadioButton SecondClipRadio;
        
        internal System.Windows.Controls.RadioButton FirstClipRadio;
        
        internal System.Windows.Controls.RadioButton ThirdClipRadio;
        
        internal System.Windows.Controls.RadioButton FourthClipRadio;
        
        internal System.Windows.Controls.Button HelpButton;
        
        internal System.Windows.Controls.MediaElement FirstClip;
        
        internal System.Windows.Controls.MediaElement SecondClip;
        
        internal System.Windows.Controls.MediaElement ThirdClip;
        
        internal System.Windows.Controls.MediaElement FourthClip;
        
        internal System.Windows.Controls.Label StatusLabel;
        
        internal System.Windows.Controls.Button ResetButton;
        
        internal System.Windows.Controls.Button OkButton;
        
        internal System.Windows.Controls.Button CancelButton;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/CSApp;component/SettingsWindow.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.HeadingLabel = ((System.Windows.Controls.Label)(this.FindName("HeadingLabel")));
            this.CaptionLabel = ((System.Windows.Controls.Label)(this.FindName("CaptionLabel")));
            this.SourceComboBox = ((System.Windows.Controls.ComboBox)(this.FindName("SourceComboBox")));
            this.VolumeLabel = ((System.Windows.Controls.Label)(this.FindName("VolumeLabel")));
            this.VolumeSlider = ((System.Windows.Controls.Slider)(this.FindName("VolumeSlider")));
            this.SoundOnLabel = ((System.Windows.Controls.Label)(this.FindName("SoundOnLabel")));
            this.SoundOnCheckBox = ((System.Windows.Controls.CheckBox)(this.FindName("SoundOnCheckBox")));
            this.OptionOneCheckBox = ((System.Windows.Controls.CheckBox)(this.FindName("OptionOneCheckBox")));
            this.OptionTwoCheckBox = ((System.Windows.Controls.CheckBox)(this.FindName("OptionTwoCheckBox")));
            this.OptionThreeCheckBox = ((System.Windows.Controls.CheckBox)(this.FindName("OptionThreeCheckBox")));
            this.OptionFourCheckBox = ((System.Windows.Controls.CheckBox)(this.FindName("OptionFourCheckBox")));
            this.NoteLabel = ((System.Windows.Controls.Label)(this.FindName("NoteLabel")));
            this.SecondClipRadio = ((System.Windows.Controls.RadioButton)(this.FindName("SecondClipRadio")));
            this.FirstClipRadio = ((System.Windows.Controls.RadioButton)(this.FindName("FirstClipRadio")));
            this.ThirdClipRadio = ((System.Windows.Controls.RadioButton)(this.FindName("ThirdClipRadio")));
            this.FourthClipRadio = ((System.Windows.Controls.RadioButton)(this.FindName("FourthClipRadio")));
            this.HelpButton = ((System.Windows.Controls.Button)(this.FindName("HelpButton")));
            this.FirstClip = ((System.Windows.Controls.MediaElement)(this.FindName("FirstClip")));
            this.SecondClip = ((System.Windows.Controls.MediaElement)(this.FindName("SecondClip")));
            this.ThirdClip = ((System.Windows.Controls.MediaElement)(this.FindName("ThirdClip")));
            this.FourthClip = ((System.Windows.Controls.MediaElement)(this.FindName("FourthClip")));
            this.StatusLabel = ((System.Windows.Controls.Label)(this.FindName("StatusLabel")));
            this.ResetButton = ((System.Windows.Controls.Button)(this.FindName("ResetButton")));
            this.OkButton = ((System.Windows.Controls.Button)(this.FindName("OkButton")));
            this.CancelButton = ((System.Windows.Controls.Button)(this.FindName("CancelButton")));
        }
    }
}

#pragma warning restore 1591
