/*
 * Coordinates the tycoon card and tycoon info dialogs through one shared instance. Callers chain
 * TycoonCard, DetailInfo, AddInfo and AddButton to store data, then call a Show method. Each Show
 * method hides the other dialog first, so this class shows only one of the two at a time. Stored
 * values persist between calls, so a later Show reuses whatever was last set.
 */
using CalabashIni;
using CalabashTools;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Windows.Controls;
using static DanmuPro.DialogTycoonCard;
using static DanmuPro.DialogTycoonInfo;

namespace DanmuPro.Model
{
    public class TycoonDialogManagerModel
    {
        #region F/P

        private static TycoonDialogManagerModel _tycoonDialogManagerModel = null;
        private TycoonCardDataModel _tycoonCardDataModel;
        private TycoonDetailModel _detailModel;
        private TycoonListSettingModel.Element _element;
        private Button _addButton;

        public DialogTycoonCard tycoonDialogCard;
        public DialogTycoonInfo tycoonDialogInfo;
        #endregion
        #region 公共方法
        public static TycoonDialogManagerModel Instance()
        {
            if (_tycoonDialogManagerModel == null)
            {
                _tycoonDialogManagerModel = new TycoonDialogManagerModel();
            }
            return _tycoonDialogManagerModel;
        }
        /// <summary>
        /// Both dialog instances are fetched once here; the null checks below cover an Instance
        /// call that returned null.
        /// </summary>
        private TycoonDialogManagerModel() {
            tycoonDialogCard = DialogTycoonCard.Instance();
            tycoonDialogInfo = DialogTycoonInfo.Instance();
        }

        /// <summary>
        /// Each setter only stores its argument and returns this, so the calls can be chained
        /// before a Show.
        /// </summary>
        public TycoonDialogManagerModel TycoonCard(TycoonCardDataModel cardModel)
        {
            _tycoonCardDataModel = cardModel;
            return this;
        }

        public TycoonDialogManagerModel DetailInfo(TycoonDetailModel detailModel)
        {
            _detailModel = detailModel;
            return this;
        }

        public TycoonDialogManagerModel AddInfo(TycoonListSettingModel.Element element)
        {

            _element = element;
            return this;
        }

        public TycoonDialogManagerModel AddButton(Button addButton)
        {
            _addButton = addButton;
            return this;
        }
        public void ShowDialogInfo()
        {
            if(tycoonDialogInfo == null) { return; }
            HideDialogCard();
            // Passes the detail, element and button last stored here (null for any never set),
            // then calls OpenAdvBar and Show.
            tycoonDialogInfo.DetailInfo(_detailModel).
                AddInfo(_element).
                AddButton(_addButton).
                OpenAdvBar().
                Show();
        }

        public void ShowDialogCard()
        {
            if (tycoonDialogCard == null) { return; }
            HideDialogInfo();
            tycoonDialogCard.TycoonCard(_tycoonCardDataModel).Show();
        }

        public void HideDialogInfo()
        {
            if (tycoonDialogInfo == null) { return; }
            tycoonDialogInfo.Hide();
        }

        public void HideDialogCard()
        {
            if (tycoonDialogCard == null) { return; }
            tycoonDialogCard.Hide();
        }

        #endregion
    }
}
