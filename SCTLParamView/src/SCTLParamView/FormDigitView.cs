/*
 * Shows one parameter's bit fields in a dialog, one row per digit entry: a bold name box and,
 * beside it, either a drop-down of named values or a text box holding the field's value read out
 * of the parameter's current value. The constructor builds these rows and sizes the window to fit
 * them. The OK handler reads the rows back in the same order and packs each field at its bit
 * offset into a new 32-bit value. The caller gets that value from getModifiedValue after the
 * dialog closes. In compare mode the value controls cannot be changed, and OK keeps the value
 * passed to the constructor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using SCTL;

namespace SCTLParamView
{
	// -----------------------------------------------------------------------------
	/**
	*	１パラメータ詳細情報表示フォーム
	*	
	* @version	1.0
	* @since	1.0
	*/
	// -----------------------------------------------------------------------------
	public partial class FormDigitView : Form
	{
		// パラメータ構造
		ParameterType	m_tPara;
		// パラメータ値
		uint			m_uiNewParamValue;
		// 比較モード かどうか
		bool			m_bChecked;

		// -----------------------------------------------------------------------------
		/**
		*	コンストラクタ
		*	
		* @param[in]	bChecked		比較モード
		* @param[in]	tPara			パラメータ構造
		* @param[in]	uiParamValue	パラメータ値
		* 
		*/
		// -----------------------------------------------------------------------------
		public FormDigitView(bool bChecked, ref ParameterType tPara, uint uiParamValue)
		{
			InitializeComponent();

			m_tPara				= tPara;
			// This is what getModifiedValue returns unless OK in edit mode packs a new value; the
			// fields shown below are read from m_tPara.ParamValue instead.
			m_uiNewParamValue	= uiParamValue;
			m_bChecked			= bChecked;

			//パラメータ名を表示
			textBoxParam.Text = m_tPara.ParamName;

			//左側に、パラメータのビットの名称、直近のパラメータ値を表示
			tlpLeft.RowStyles.Clear();
			// Clears the designer's rows so each digit gets exactly one row, starting at row 0.
			tlpLeft.RowCount = 0;

			// スクロールバー有効
			Padding pTable = tlpLeft.Padding;
			// Right padding of one scrollbar width keeps the vertical scrollbar, shown when rows
			// overflow, from covering the value column.
			tlpLeft.Padding = new Padding(pTable.Left, pTable.Top,
						SystemInformation.VerticalScrollBarWidth, pTable.Bottom);
			tlpLeft.AutoScroll = true;

			// Used only to measure text widths, and disposed after the loop.
			Graphics g = Graphics.FromHwnd(tlpLeft.Handle);
			// Starting widths split the panel 65/35 between the name and value columns; a
			// 300-pixel panel starts at 195 and 105, and each is widened below if its text needs
			// more.
			int iMaxWidth = (tlpLeft.Width * 65) / 100;
			int iMaxWidthM = (tlpLeft.Width * 35) / 100;
			// Height of the form outside the panel; each row's name box height is added to this so
			// the window fits all rows.
			int iAddHeight = Height - tlpLeft.Height;

			int iRow = 0;
			
			for (int i = 0; i < m_tPara.DigitTypes.Length; i++)
			{
				ParameterDigitType tDigit = m_tPara.DigitTypes[i];

				//パラメータのビット名称
				TextBox tbT = new TextBox();
				tbT.ReadOnly = true;
				tbT.Enabled = false;
				tbT.BackColor = Color.LightYellow;
				tbT.Font = new Font("Microsoft Sans Serif",9,FontStyle.Bold);
				tbT.Text = tDigit.DigitName;
				tbT.Anchor = AnchorStyles.Left | AnchorStyles.Right;
				tbT.Dock = DockStyle.None;
				// Column 0 holds names and column 1 holds values, added name first for each row,
				// so digit i's value control is always control 2i+1, which the OK handler relies
				// on.
				tlpLeft.Controls.Add(tbT, 0, iRow);
				SizeF szF = g.MeasureString(tbT.Text, tbT.Font);
				iAddHeight += tbT.Height;
				SizeF szV;

				if (tDigit.DigitView == "Enum")
				{
					//コンボボックス
					ComboBox tCmb = new ComboBox();
					tCmb.DropDownStyle = ComboBoxStyle.DropDownList;
					tCmb.FlatStyle = FlatStyle.Popup;
					tCmb.Anchor = AnchorStyles.Left | AnchorStyles.Right;
					tCmb.Dock = DockStyle.None;
					// Stays -1 when no item matches the current value, leaving the list with no
					// selection.
					int iSelect = -1;
					//コンボボックスの数値を設定
					if (tDigit.ItemTypes != null)
					{
						//ビット長を取得
						int iMask = (int)(uint.MaxValue >> (int)(32 - tDigit.ParamBitLength));
						//ビット位置からビットマスクで今現在の値を取得
						int iValue = (int)(m_tPara.ParamValue >> (int)tDigit.ParamBitOffset) & iMask;
						//配列内に名称をいれる
						//値が一致する場合、位置を取得しておく
						for (int j = 0; j < tDigit.ItemTypes.Length; j++)
						{
							tCmb.Items.Add(tDigit.ItemTypes[j].ParamItemValueText);
							// The current field value is the parameter value shifted right by the
							// bit offset and masked to the bit length: length 4 (mask 0xF), offset
							// 4 and value 0xA50 give 5, so the item whose value is 5 is selected.
							if (iValue == tDigit.ItemTypes[j].ParamItemValue)
							{
								// If several items share the value, the last one is selected.
								iSelect = j;
							}
						}
					}

					//一致する場合、該当の名称を初期値で設定
 					if (iSelect >= 0)
					{
						tCmb.SelectedIndex = iSelect;
					}
					
					//比較識別の場合は、変更を禁止
					if (m_bChecked == true)
					{
						tCmb.BackColor = Color.PaleGreen;
						tCmb.Enabled = false;
					}

					tlpLeft.Controls.Add(tCmb, 1, iRow);
					szV = g.MeasureString(tCmb.Text, tCmb.Font);
				}
				else
				{
					//ビット値ボックス
					TextBox tbD = new TextBox();
					tbD.Font = new Font("Microsoft Sans Serif",9,FontStyle.Regular);
					tbD.Anchor = AnchorStyles.Left | AnchorStyles.Right;
					tbD.Dock = DockStyle.None;
					
					//ビット長を取得
					int iMask = (int)(uint.MaxValue >> (int)(32 - tDigit.ParamBitLength));
					//ビット位置からビットマスクで今現在の値を取得
					int iValue = (int)(m_tPara.ParamValue >> (int)tDigit.ParamBitOffset) & iMask;

					if (tDigit.DigitView == "ValueHex")
					{
						//16進数表示
						System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");
						// Upper-case hex digits without leading zeros, so 10 shows as "0xA"; the
						// OK handler parses this back with base 16.
						tbD.Text = "0x" + iValue.ToString("X", ci);
					}
					else
					{
						//符号色を判断
						if (tDigit.DigitType == "Int")
						{
							//符号値
							if (tDigit.ParamBitLength < 32)
							{
								// The field's top bit is its sign, so 0xF in a 4-bit field shows
								// as -1.
								int iShift = 32 - (int)tDigit.ParamBitLength;
								iValue = (iValue << iShift) >> iShift;
							}
							tbD.Text = iValue.ToString();
						}
						else
						{
							//符号なし
							tbD.Text = ((uint)iValue).ToString();
						}
					}
					//比較識別の場合は、変更を禁止
					if (m_bChecked == true)
					{
						tbD.BackColor = Color.PaleGreen;
						tbD.ReadOnly = true;
					}
					tlpLeft.Controls.Add(tbD, 1, iRow);
					// The measured value width feeds the value column width below.
					szV = g.MeasureString(tbD.Text, tbD.Font);
				}

				// Each column grows to its widest text plus 100 pixels of margin, and never
				// shrinks below its starting share.
				if (iMaxWidth < (int)(szF.Width + 100))
				{
					iMaxWidth = (int)(szF.Width + 100);
				}
				if (iMaxWidthM < (int)(szV.Width + 100))
				{
					iMaxWidthM = (int)(szV.Width + 100);
				}

				iRow++;
			}

			//行数を設定
 			tlpLeft.RowCount = iRow + 1;
			//行の外形をオートに設定
			for (int i = 0; i < iRow; i++)
			{
				tlpLeft.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			}
			// The trailing percent row takes the leftover height, so the auto-sized rows stay
			// packed at the top.
			tlpLeft.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
			g.Dispose();

			//外枠のサイズを設定
			int iHeight = iAddHeight + 20 + (iRow * 6);
			// The height is the outside part plus the name box heights plus 20, plus 6 per row,
			// capped at the working area; 3 rows add 38 pixels beyond the boxes.
			int iHeightMax = SystemInformation.WorkingArea.Height;
			if (iHeight > iHeightMax)
			{
				iHeight = iHeightMax;
			}
			Height = iHeight;
			Width = iMaxWidth + iMaxWidthM + 20;
			// The computed size becomes the smallest size the user can drag the window to.
			MinimumSize = new Size(Width, Height);
		}

		// -----------------------------------------------------------------------------
		/**
		*	OKボタン押下時
		*
		* @param[in]	sender		イベント発行元
		* @param[in]	e			イベント情報
		*/
		// -----------------------------------------------------------------------------
		private void btnOK_Click(object sender, EventArgs e)
		{
			// In compare mode nothing is read, and the dialog closes with OK, keeping the
			// constructor's value.
			if (m_bChecked == false)
			{
				//変更の場合は、変更したデータを保存
				m_uiNewParamValue = 0;
				//パラメータの文法解析
				try
				{
					// The value is rebuilt from 0, so bits outside every digit field end up 0, and
					// each field is ORed in at its offset.
					for (int iRow = 0; iRow < m_tPara.DigitTypes.Length; iRow++)
					{
						//モード毎のテキストのパラメータビットの値
						ParameterDigitType tDigit = m_tPara.DigitTypes[iRow];

						if (tDigit.DigitView == "Enum")
						{
							//コンボボックス
							ComboBox tCmb = (ComboBox)tlpLeft.Controls[iRow * 2 + 1];
							// SelectedItem is null when nothing is chosen, and null matches no
							// item text.
							string strText = (string)tCmb.SelectedItem;
							//配列内に名称を検索し、値を取得
							for (int j = 0; tDigit.ItemTypes != null && j < tDigit.ItemTypes.Length; j++)
							{
								// If nothing is selected, no text matches or there are no items, this
								// field contributes 0 bits.
								if (strText == tDigit.ItemTypes[j].ParamItemValueText)
								{
									uint uiStory = (uint)(tDigit.ItemTypes[j].ParamItemValue << (int)tDigit.ParamBitOffset);
									//論理和を取る
									m_uiNewParamValue |= uiStory;
									break;
								}
							}
						}
						else
						{
							//ビット値ボックス
							TextBox tbD = (TextBox)tlpLeft.Controls[iRow * 2 + 1];
							string strText = tbD.Text;
							// Convert.ToInt64 with base 16 accepts the "0x" prefix written by the
							// constructor; text that is not hex throws into the catch below.
							if (tDigit.DigitView == "ValueHex")
							{
								//16進数から10進数に変換
								strText = Convert.ToInt64(strText, 16).ToString();
							}
							//ビット長のマスクを作成
							int iMask = 0;
							for (int i = 0; i < tDigit.ParamBitLength; i++)
							{
								// Builds the same mask as the constructor: length 4 gives 0xF.
								iMask |= 1 << i;
							}
							// This throws on text that is not a number or does not fit an int. The
							// mask turns a signed entry back into raw bits, so -1 in a 4-bit field
							// becomes 0xF; larger values lose their high bits, so 18 in 4 bits
							// becomes 2.
							int iStory = Convert.ToInt32(strText) & iMask;
							//論理和を取る（ビットマスク）
							m_uiNewParamValue |= (uint)(iStory << (int)tDigit.ParamBitOffset);
						}
					}
				}
				catch (Exception ex)
				{
					// A value box without a number that fits keeps the dialog open
					MessageBox.Show(string.Format(Properties.Strings.InvalidInput, m_tPara.ParamName, ex.Message),
						Properties.Strings.ConversionFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					DialogResult = DialogResult.None;
				}
			}
		}

		// -----------------------------------------------------------------------------
		/**
		*	モード変更後、データの取得
		*/
		// -----------------------------------------------------------------------------
		public uint getModifiedValue()
		{
			// Meant to be read after the dialog closes with OK.
			return m_uiNewParamValue;
		}

		// -----------------------------------------------------------------------------
		/**
		*	キャンセルボタン押下時
		*
		* @param[in]	sender		イベント発行元
		* @param[in]	e			イベント情報
		*/
		// -----------------------------------------------------------------------------
		private void btnCancel_Click(object sender, EventArgs e)
		{
		}

		// -----------------------------------------------------------------------------
		/**
		*	画面を閉じた時
		*/
		// -----------------------------------------------------------------------------
		private void FormDigitView_FormClosed(object sender, FormClosedEventArgs e)
		{
		}
	}
}
