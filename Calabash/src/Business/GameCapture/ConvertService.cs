using Calabash.Business.GameCapture;
using Calabash.Protocol.GameCapture.PluginDTO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Calabash.Business.GameCapture
{
    static class ConvertService
    {
        /// <summary>
        /// Missing sub-settings get defaults: background off with color 0, shown in both modes, and
        /// font 12x12 at weight 10.
        /// </summary>
        internal static Domain.Block ToDomain(this BlockSetting dto)
        {
            // Each of the three sub-settings comes from the DTO when present and from fixed
            // defaults otherwise, so the Block constructor never receives a null setting.
            Domain.BackgroundSetting bgSetting = null;
            if (dto.backgroundSetting != null)
            {
                // The color falls back to -1 when the string is not nine characters starting with
                // "#". The image path always comes from SettingConfig, because the DTO carries
                // none.
                bgSetting = new Domain.BackgroundSetting(
                    dto.backgroundSetting.isShowBackground,
                    dto.backgroundSetting.backgroundColor.ColorToInt(-1), SettingConfig.BACKGROUND_IMAGE_PATH);
            }
            else
            {
                bgSetting = new Domain.BackgroundSetting(false, 0, SettingConfig.BACKGROUND_IMAGE_PATH);
            }

            Domain.ShowSetting showSetting = null;
            if (dto.showSetting != null)
            {
                showSetting = new Domain.ShowSetting(dto.showSetting.isShowInOBS, dto.showSetting.isShowInFullScreen);
            }
            else
            {
                showSetting = new Domain.ShowSetting(true, true);
            }

            Domain.FontSetting font = null;
            if (dto.font != null)
            {
                font = new Domain.FontSetting(dto.font.height, dto.font.width, dto.font.weight, dto.font.fontFamily);
            }
            else
            {
                font = new Domain.FontSetting(12, 12, 10, "黑体");
            }

            // dto.maxLine is used as it stands and is not recomputed from the unit counts.
            // CreateLocation turns the position, width and the DTO's heigth into edges.
            var block = new Domain.Block(
               dto.bid,
               dto.dataCategory, dto.maxLine, CreateLocation(dto.position, dto.width, dto.heigth), bgSetting, showSetting, font);

            // A null unit list yields a block with no units; otherwise units are added in DTO
            // order.
            if (dto.units != null)
            {
                foreach (var item in dto.units)
                {
                    Domain.Unit unit = null;
                    if (item.cutOffRule != null)
                    {
                        // A cut-off rule with no text uses "-".
                        unit = new Domain.Unit(item.id, item.maxCount, new Domain.CutOffRule(item.cutOffRule.txt ?? "-", item.cutOffRule.color.ColorToInt(-1)), item.dispearTime);
                    }
                    else
                    {
                        // Without a cut-off rule the unit gets null, which ToDTO maps back to a
                        // missing cutOffRule.
                        unit = new Domain.Unit(item.id, item.maxCount, null, item.dispearTime);
                    }
                    block.AddUnit(unit);
                }
            }

            return block;
        }

        /// <summary>
        /// 检查弹幕对话框行数是否大于30
        /// </summary>
        /// <param name="dto"></param>
        internal static void CheckLine(this BlockSetting dto)
        {
            // A null dto.units counts as no lines.
            int line = 0;
            var unlimitUnits = dto.units ?? new List<Unit>();

            //计算当前设置的行数
            line = unlimitUnits.Sum(x => x.maxCount);

            // Scales every unit down proportionally and truncates: counts 20 and 20 (total 40)
            // become 15 and 15; counts 25 and 15 become 18 and 11, which total 29 while maxLine is
            // set to 30.
            if (line > 30)
            {
                // dto.units cannot be null here, because a null list sums to 0 and never passes
                // the check above.
                foreach (var unit in dto.units)
                {
                    unit.maxCount = (int)(unit.maxCount * (30d / line));
                }
                // maxLine becomes 30 rather than the truncated total, so it can exceed the sum of
                // the scaled counts.
                line = 30;
            }
            // At or below 30 the counts stay untouched and maxLine becomes their exact sum, e.g.
            // counts 10 and 5 give 15; an empty or null list gives 0.
            dto.maxLine = line;
        }

        internal static BlockSetting ToDTO(this Domain.Block domain)
        {
            var dto = new BlockSetting()
            {
                //Block
                bid = domain.Id,
                backgroundSetting = new BackgroundSetting()
                {
                    backgroundColor = domain.Bacground.BackgroundColor.ColorToString(),
                    isShowBackground = domain.Bacground.IsShowBacground,
                },
                dataCategory = domain.Name,
                font = new FontSetting()
                {
                    fontFamily = domain.Font.FontFamily,
                    height = domain.Font.Height,
                    weight = domain.Font.Weight,
                    width = domain.Font.Width,
                },
                heigth = domain.Location.Bottom - domain.Location.Top,
                width = domain.Location.Right - domain.Location.Left,
                position = domain.Location.Left.ToString() + "," + domain.Location.Top,
                maxLine = domain.MaxLine,
                showSetting = new ShowSetting()
                {
                    isShowInFullScreen = domain.Show.IsShowInFullScreen,
                    isShowInOBS = domain.Show.IsShowInOBS,
                },
                units = new List<Unit>()
            };

            //Unit
            var units = domain.UnitList.ToList();
            foreach (var item in units)
            {
                // Each domain unit becomes a new DTO unit; MaxDanmuCount maps to maxCount.
                var unitDTO = new Unit()
                {
                    id = item.Id,
                    maxCount = item.MaxDanmuCount,
                    dispearTime = item.DispearTime,
                };

                //Unit-CutOffRule
                if (item.CutOffRule != null)
                {
                    unitDTO.cutOffRule = new CutOffRule()
                    {
                        color = item.CutOffRule.Color.ColorToString(),
                        txt = item.CutOffRule.Txt,
                    };
                }

                dto.units.Add(unitDTO);
            }
            return dto;
        }

        /// <summary>
        /// 16位字符转int
        /// </summary>
        /// <param name="color"></param>
        /// <param name="defaultColor"></param>
        /// <returns></returns>
        internal static int ColorToInt(this string color, int defaultColor)
        {
            // Accepts only "#AARRGGBB": nine characters giving four hex bytes; anything else
            // returns defaultColor, and a null color throws.
            if (color.StartsWith("#") && color.Length == 9)
            {
                List<byte> list = new List<byte>();
                try
                {
                    // i takes 1, 3, 5 and 7, skipping the "#", so exactly four two-digit pairs are
                    // read in text order, e.g. "#80FF0000" gives 0x80, 0xFF, 0x00, 0x00.
                    for (int i = 1; i < color.Length; i = i + 2)
                    {
                        string code = new string(color.Skip(i).Take(2).ToArray());
                        list.Add(Convert.ToByte(code, 16));
                    }
                }
                catch (Exception e)
                {
                    // Invalid hex digits throw, so a bad color aborts the whole conversion.
                    throw new Exception(color + " 颜色解析异常：" + e);
                }
                // Reversed so the first hex pair becomes the high byte on a little-endian machine:
                // "#FF000000" gives 0xFF000000.
                list.Reverse();
                // The four bytes always fill one Int32. A first pair of 0x80 or above sets the
                // sign bit, so "#80FF0000" gives a negative value.
                return BitConverter.ToInt32(list.ToArray(), 0);
            }
            else
            {
                return defaultColor;
            }
        }

        /// <summary>
        /// Inverse of ColorToInt: always nine characters with lowercase hex, e.g. -1 gives
        /// "#ffffffff".
        /// </summary>
        internal static string ColorToString(this int color)
        {
            string result = "#";
            // On a little-endian machine GetBytes returns the least significant byte first;
            // reversing puts the alpha byte first, matching the order ColorToInt reads.
            byte[] data = BitConverter.GetBytes(color);
            Array.Reverse(data);
            foreach (byte b in data)
            {
                var hex = Convert.ToString(b, 16);
                // Convert.ToString in base 16 gives lowercase digits with no padding, so bytes
                // below 16 need a leading zero: 0x0A gives "a", written as "0a".
                if (b < 16)
                {
                    result += "0" + hex;
                }
                else
                {
                    result += hex;
                }
            }
            return result;
        }

        /// <summary>
        /// 根据位置字符串，生成位置对象
        /// </summary>
        /// <param name="position"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private static Domain.BlockLocation CreateLocation(string position, decimal width, decimal height)
        {
            // Expects "left,top"; unparsable parts become 0, and any other shape puts the block at
            // 0,0. A null position throws.
            string[] parts = position.Split(',');
            if (parts.Length == 2)
            {
                // Right and bottom are left plus width and top plus height, e.g. "100,50" with
                // width 300 and height 200 gives edges 100, 50, 400, 250.
                int left = 0;
                // A failed parse leaves 0, so "abc,20" places the block at left 0, top 20.
                int.TryParse(parts[0], out left);
                int top = 0;
                int.TryParse(parts[1], out top);

                // Fractional width and height are truncated.
                return new Domain.BlockLocation(left, top, left + (int)width, top + (int)height);
            }
            else
            {
                // Inputs such as "100" or "1,2,3" land here, and the size still applies from the
                // origin.
                return new Domain.BlockLocation(0, 0, (int)width, (int)height);
            }
        }

        //转换方法
        internal static ShareMemoryDTO.RectSetting ToShareMemory(this Domain.Block domain)
        {
            // Location is copied as edges rather than position and size. Both offsets are fixed at
            // 0, and the italic, charset, precision, quality, pitch and mip fields are constants
            // not taken from the block, so only the family, height, weight and width follow the
            // block's font.
            var data = new ShareMemoryDTO.RectSetting()
            {
                BgSetting = new ShareMemoryDTO.BackgroundSetting()
                {
                    BackgroundColor = domain.Bacground.BackgroundColor,
                    BackgroundLocationOffset = 0,
                    IsShowBackground = domain.Bacground.IsShowBacground,
                },
                FontSetting = new ShareMemoryDTO.FontSetting()
                {
                    CharSet = 0,
                    FaceName = domain.Font.FontFamily,
                    Height = domain.Font.Height,
                    Italic = false,
                    MipLevels = 0,
                    OutputPrecision = 255,
                    PitchAndFamily = 0,
                    Quality = 255,
                    Weight = (uint)domain.Font.Weight,
                    Width = (uint)domain.Font.Width
                },
                Rect = new ShareMemoryDTO.Rect()
                {
                    Left = domain.Location.Left,
                    Top = domain.Location.Top,
                    Right = domain.Location.Right,
                    Bottom = domain.Location.Bottom
                },
                ShowSetting = new ShareMemoryDTO.ShowSetting()
                {
                    IsShowInFullScreen = domain.Show.IsShowInFullScreen,
                    IsShowInOBS = domain.Show.IsShowInOBS
                },
                Lines = domain.MaxLine,
                LineOffset = 0
            };
            return data;
        }
    }
}
