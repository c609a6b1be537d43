namespace ReportProcess {
    /// <summary>
    /// Internal contract; SetDormelorId is only on the class.
    /// </summary>
    interface IReportMessage {
        void SendSplashClick();
        void SendDanmu(string platformId, string roomName, int vipType);
        void SendVoice(string server);
        void SendSignIn();
        void AddVoiceCount(string speaker);
    }
}
