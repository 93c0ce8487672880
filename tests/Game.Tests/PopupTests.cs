using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PopupTests
    {
        /// <summary>The UI root and camera every scene holds; popups are placed under it.</summary>
        static void UIRootWithCamera()
        {
            // The camera is a child of "UI Root".
            var camera = new GameObject("Camera");
            camera.transform.parent = new GameObject("UI Root").transform;
            camera.AddComponent<Camera>();
        }

        [Fact]
        public void PopupsStackByLayerAndCloseOnButtonBackKeyAndTimeout()
        {
            using (new EngineScope())
            {
                UIRootWithCamera();
                bool messageClosed = false;
                var answers = new List<bool>();
                // Closes itself after 3 seconds and then calls back.
                PopupMessage message = PopupTools.CreateMessagePopup("잠시 후 닫힙니다", 3f, () => messageClosed = true);
                // The callback gets true for the OK button and false for any other close.
                PopupConfirm confirm = PopupTools.CreateConfirmPopup("나가시겠습니까?", "예", "아니오", ok => answers.Add(ok));
                EngineHost.Frame();

                Assert.Equal("잠시 후 닫힙니다", message.message.text);
                // Looked up by field name, so renaming the field breaks this test.
                Assert.Equal("나가시겠습니까?", EngineScope.Field<UILabel>(confirm, "message").text);
                Assert.Equal("예", EngineScope.Field<UILabel>(confirm, "okLabel").text);
                // The confirm's layer (TopMost) is above the message's (Top).
                Assert.True(confirm.transform.localPosition.z < message.transform.localPosition.z);

                // The back key closes the top popup, which counts as a refusal.
                Assert.True(PopupTools.OnBackButton());
                // The closed popup is checked only after a frame has run.
                EngineHost.Frame();
                Assert.Equal(new[] { false }, answers);
                Assert.False(PopupBase<PopupConfirm>.IsActive);

                // This overload takes no button labels.
                confirm = PopupTools.CreateConfirmPopup("다시 묻습니다", ok => answers.Add(ok));
                // The OK button answers true.
                confirm.gameObject.SendMessage("OnClickConfirm");
                EngineHost.Frame();
                Assert.Equal(new[] { false, true }, answers);
                Assert.False(PopupBase<PopupConfirm>.IsActive);

                Assert.False(messageClosed);
                // Runs out the 3 seconds the message was given.
                EngineHost.RunFor(3f);
                Assert.True(messageClosed);
                Assert.False(PopupBase<PopupMessage>.IsActive);
                // Nothing is open any more, so the back key is not handled.
                Assert.False(PopupTools.OnBackButton());
            }
        }

        [Fact]
        public void MessageCenterBadgeStopsAt99Plus()
        {
            using (new EngineScope())
            {
                UIRootWithCamera();
                ContentsInfo contents = ContentsInfo.Instance;
                try
                {
                    PopupMessageCenterPMCR popup = PopupTools.CreateMessageCenterPopupPMCR();
                    // Each count label sits on its badge, as in the popup's prefab.
                    var note = EngineScope.Field<UILabel>(popup, "noteItemCountLabel");
                    var gift = EngineScope.Field<UILabel>(popup, "giftItemCountLabel");
                    note.transform.parent = new GameObject("noteBadge").transform;
                    gift.transform.parent = new GameObject("giftBadge").transform;

                    // The note badge counts notes and notices together: 60 + 39 = 99 shows "99",
                    // and 60 + 40 = 100 shows "99+".
                    contents.NoteCount = 60;
                    contents.NoticeCount = 39;
                    Assert.Equal("99", note.text);
                    contents.NoticeCount = 40;
                    Assert.Equal("99+", note.text);
                    // A count above zero shows its badge.
                    Assert.True(note.transform.parent.gameObject.activeSelf);

                    contents.GiftCount = 150;
                    Assert.Equal("99+", gift.text);
                    // Zero shows "0" and hides the badge.
                    contents.GiftCount = 0;
                    Assert.Equal("0", gift.text);
                    Assert.False(gift.transform.parent.gameObject.activeSelf);
                }
                finally
                {
                    // ContentsInfo.Instance outlives the scope, so the counts go back to zero for
                    // later tests.
                    contents.NoteCount = 0;
                    contents.NoticeCount = 0;
                    contents.GiftCount = 0;
                }
            }
        }
    }
}
