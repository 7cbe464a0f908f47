/*
 * Handles the socket side of a game page. Received bytes are decoded as UTF-8 and passed to the UI
 * thread through a ReceiveContext, and the receive is then re-armed with the same event args. A
 * receive at or below a threshold instead queues an alert and a navigation home, unless the
 * suppress flag is already set. Leaving the page stops four timers, sends one last message and
 * closes the socket.
 */
namespace App {
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using System.Net.Sockets;
using System.Text;

public sealed partial class GamePage2 : Page {
    public void OnSocketReceive(object sender, SocketAsyncEventArgs e)
    {
try {
        // The threshold comes from Constants. A larger count is treated as data, anything else as
        // a closed or empty receive.
        if (e.BytesTransferred > Constants.ReadInt(696))
        {
            Socket socket = (Socket)e.UserToken;
            var context = new ReceiveContext();
            context.OwnerPage = this;
            // The payload is decoded into a string before ReceiveAsync reuses e.Buffer, so later
            // data cannot overwrite it.
            context.Payload = Encoding.UTF8.GetString(e.Buffer, e.Offset, e.BytesTransferred);
            Dispatcher.BeginInvoke(new Action(context.Pump));
            var willRaiseCompleted = socket.ReceiveAsync(e);
            // A receive that completes at once raises no Completed event, so it is handled here.
            if (!willRaiseCompleted) OnSocketReceive(socket, e);
        }
        else if (!this.suppressConnectMessage)
        {
            // Both delegates are created once, cached in fields and reused on later calls.
            if (idleAction == null)
            {
                idleAction = new Action(ShowAlert);
            }
            Dispatcher.BeginInvoke(idleAction);
            if (resetAction == null)
            {
                resetAction = new Action(NavigateHome);
            }
            Dispatcher.BeginInvoke(resetAction);
            this.suppressConnectMessage = Constants.ReadInt(700) != 0;
        }
} catch (Exception ex) {
        // The message, the inner exception and the stack trace are joined with the same separator
        // string.
        MessageBoxResult messageResult = MessageBox.Show(ex.Message+ResourceStrings.ReadString(2748)+ex.InnerException+ResourceStrings.ReadString(2748)+ex.StackTrace);
}
    }
    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
    }
    protected override void OnNavigatedFrom(NavigationEventArgs e)
    {
        if(isFinished)
        {
            CardUtilities.ShowNextMessage(ResourceStrings.ReadString(2751), ResourceStrings.ReadString(2766));
            isFinished=Constants.ReadInt(728)!=0;
        }
        updateTimer.Stop();
        blinkTimer.Stop();
        timeTimer.Stop();
        beginTimer.Stop();
        this.suppressConnectMessage = Constants.ReadInt(732) != 0;
        // This must run before Close, because SendMessage sends through clientSocket.
        SendMessage(ResourceStrings.ReadString(2988));
        clientSocket.Close();
    }
    public void SendMessage(string message)
    {
try {
        SocketAsyncEventArgs args = new SocketAsyncEventArgs();
        args.RemoteEndPoint = RemoteEndPoint;
        args.UserToken = clientSocket;

        var dataToSend = new List<ArraySegment<byte>>();
        // The same delimiter string is placed on both sides of the message, and the whole text is
        // encoded as UTF-16 (Encoding.Unicode).
        dataToSend.Add(new ArraySegment<byte>(Encoding.Unicode.GetBytes(ResourceStrings.ReadString(2997) + message + ResourceStrings.ReadString(2997))));
        args.BufferList = dataToSend;
        // The result is not checked, and any exception from building or sending the message is
        // swallowed.
        var willRaiseCompleted = clientSocket.SendAsync(args);
} catch (Exception) {}
    }
}
}
