/*
 * Fills three text sections of a project introduction page from a MiniShopDetailsInfo and toggles
 * visibility for two of them. The constructor turns all four flags on. Init then switches a
 * section's title and content flags off together when its source text is missing or blank. The
 * selling-point section has no flag, so empty input only leaves its text null. Setters raise
 * PropertyChanged only when the value actually changes.
 */
using System;
using FenviVex.Common;
using FenviVex.Services;
using FenviVex.Services.MiniShop;

namespace FenviVex.PageModels.MiniShop
{
    public class ProjectIntroductionPageModel : BasePageModel
    {
        private string _keySellingPointContentText;

        public string KeySellingPointContentText
        {
            get
            {
                return _keySellingPointContentText;
            }

            set
            {
                if (String.Equals(_keySellingPointContentText, value, StringComparison.Ordinal))
                    return;

                _keySellingPointContentText = value;
                RaisePropertyChanged(nameof(KeySellingPointContentText));
            }
        }

        private string _positionContentText;

        public string PositionContentText
        {
            get
            {
                return _positionContentText;
            }

            set
            {
                if (String.Equals(_positionContentText, value, StringComparison.Ordinal))
                    return;

                _positionContentText = value;
                RaisePropertyChanged(nameof(PositionContentText));
            }
        }

        private string _fittingsContentText;

        public string FittingsContentText
        {
            get
            {
                return _fittingsContentText;
            }

            set
            {
                if (String.Equals(_fittingsContentText, value, StringComparison.Ordinal))
                    return;

                _fittingsContentText = value;
                RaisePropertyChanged(nameof(FittingsContentText));
            }
        }

        private bool _isPosition;

        /// <summary>
        /// Paired with isPositionContent: Init always sets both to the same value, so the header
        /// and body hide together.
        /// </summary>
        public bool isPosition
        {
            get
            {
                return _isPosition;
            }

            set
            {
                if (_isPosition == value)
                    return;
                _isPosition = value;
                RaisePropertyChanged(nameof(isPosition));
            }
        }

        private bool _isPositionContent;

        public bool isPositionContent
        {
            get
            {
                return _isPositionContent;
            }

            set
            {
                if (_isPositionContent == value)
                    return;
                _isPositionContent = value;
                RaisePropertyChanged(nameof(isPositionContent));
            }
        }

        private bool _isFittings;

        public bool isFittings
        {
            get
            {
                return _isFittings;
            }

            set
            {
                if (_isFittings == value)
                    return;
                _isFittings = value;
                RaisePropertyChanged(nameof(isFittings));
            }
        }

        private bool _isFittingsContent;

        public bool isFittingsContent
        {
            get
            {
                return _isFittingsContent;
            }

            set
            {
                if (_isFittingsContent == value)
                    return;
                _isFittingsContent = value;
                RaisePropertyChanged(nameof(isFittingsContent));
            }
        }

        /// <summary>
        /// Every section starts visible, so Init only needs to hide the sections whose data is
        /// missing.
        /// </summary>
        public ProjectIntroductionPageModel()
        {
            isPosition = true;
            isPositionContent = true;
            isFittings = true;
            isFittingsContent = true;
        }

        /// <summary>
        /// initData must be a MiniShopDetailsInfo. The as-cast yields null for anything else, and
        /// the first member access below then throws NullReferenceException.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);
            MiniShopDetailsInfo _detail = initData as MiniShopDetailsInfo;
            // 【突出卖点】
            if ((_detail.sellingPoint != null) && (_detail.sellingPoint.Trim() != ""))
            {
                // A value of only spaces fails the Trim check and counts as missing. When it is
                // missing, nothing is set and no flag changes.
                KeySellingPointContentText = _detail.sellingPoint;
            }

            // 【项目位置】
            if ((_detail.traffic != null) && (_detail.traffic.Trim() != ""))
            {
                // The text is stored untrimmed; Trim is used only for the emptiness test.
                PositionContentText = _detail.traffic;
            }
            else
            {
                // Flags only ever move from true to false here. A second Init call with traffic
                // present would not show a section that an earlier call hid.
                isPosition = false;
                isPositionContent = false;
            }

            // 【周边配套】
            if ((_detail.around != null) && (_detail.around.Trim() != ""))
            {
                FittingsContentText = _detail.around;
            }
            else
            {
                // Same pairing as the position section: both fittings flags drop together.
                isFittings = false;
                isFittingsContent = false;
            }
        }
    }
}
