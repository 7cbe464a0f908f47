/*
 * A modal logout dialog that shows the text held in InstallRecord.Tag. The OK button, either of
 * two keys and the logout button end it by setting DialogResult, which closes a ChildWindow. The
 * key path, the logout path and OnClosed also set the IsEnabled state of the application's root
 * visual from flags read from Constants.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App
{
    public sealed partial class LogoutDialog : ChildWindow
{
    public LogoutDialog()
    {
        this.InitializeComponent();
        this.messageLabel.Content = InstallRecord.Tag;
    }

    private void OKButton_Click(object sender, RoutedEventArgs e)
    {
        this.DialogResult = new bool?(Constants.ReadInt32(13954) != 0);
    }

    private void ChildWindow_KeyDown(object sender, KeyEventArgs e)
    {
        if ((int) e.Key == Constants.ReadInt32(13958) || (int) e.Key == Constants.ReadInt32(13962))
        {
            this.DialogResult = new bool?(Constants.ReadInt32(13966) != 0);
            System.Windows.Application.Current.RootVisual.SetValue(Control.IsEnabledProperty, Constants.ReadInt32(13970) != 0);
        }
    }

    protected override void OnClosed(EventArgs e)
    {
        base.OnClosed(e);
        System.Windows.Application.Current.RootVisual.SetValue(Control.IsEnabledProperty, Constants.ReadInt32(13974) != 0);
    }

    private void btnLogout_Click(object sender, RoutedEventArgs e)
    {
        // The message is shown and the stored signature emptied before InstallRecord.Provision is
        // called, and only after that is the dialog closed.
        CardUtilities.ShowNextMessage(ResourceStrings.ReadString(19347), ResourceStrings.ReadString(19390));
        InstallRecord.Signature = "";
        InstallRecord.Provision(Constants.ReadInt32(13978) != 0, Constants.ReadInt32(13982) != 0);
        this.DialogResult = new bool?(Constants.ReadInt32(13986) != 0);
        System.Windows.Application.Current.RootVisual.SetValue(Control.IsEnabledProperty, Constants.ReadInt32(13990) != 0);
    }
}
}
