using Utility.Enums;
using System.ServiceModel;

namespace Utility.Interfaces
{
    /// <summary>
    /// Plain operations take coordinates at the capture quality; the H264 ones take the maximum
    /// screen size instead, and mixing the two gives positions at the wrong scale.
    /// </summary>
    [ServiceContract]
    public interface ISupport
    {
        /// <summary>
        /// Capture is returned as a string, so image bytes travel encoded as text.
        /// </summary>
        [OperationContract]
        string GetScreenShot(ScreenQuality RSQuality, int screenRotation);

        [OperationContract]
        string GetClipboardText();

        [OperationContract]
        void ClearClipboard();

        [OperationContract]
        void SetClipboard(string text);

        /// <summary>
        /// Keys go as down and up pairs; a missing KeyUp leaves the key held.
        /// </summary>
        [OperationContract]
        void KeyDown(string keyCode);

        [OperationContract]
        void KeyUp(string keyCode);

        [OperationContract]
        void RightClick(int x, int y, ScreenQuality RSQuality);

        [OperationContract]
        void RightClickH264(int x, int y, int maxScreenSize);

        [OperationContract]
        void ClickDown(int x, int y, ScreenQuality RSQuality);

        [OperationContract]
        void ClickDownH264(int x, int y, int maxScreenSize);

        [OperationContract]
        void ClickUp(int x, int y, ScreenQuality RSQuality);

        [OperationContract]
        void ClickUpH264(int x, int y, int maxScreenSize);

        [OperationContract]
        void MouseMove(int x, int y, ScreenQuality RSQuality);

        [OperationContract]
        void MouseMoveH264(int x, int y, int maxScreenSize);


        /// <summary>
        /// Used for characters sent as a numeric code rather than as a key name.
        /// </summary>
        [OperationContract]
        void HandleUnicodeChars(int keyCode);
    }
}
