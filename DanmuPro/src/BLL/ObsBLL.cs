/*
 * Builds the settings object that an OBS overlay list reads, serializes it to JSON text, and looks
 * up the display name of a stored template. ConvertToObsJsonConfig is the core: it walks one
 * ShowItem's style and function settings and copies them into a new ObsJsonConfig. Along the way
 * it calls ConvertColorStringToRGBA for every colour and FontBLL.GetWpfFont for every font.
 * ConvertToJson turns the finished object into a string and rewrites the SPLIT_KEY sequence to a
 * hyphen. All members are static and hold no state, so calls can be made in any order and each one
 * depends only on its arguments and on files or singletons it reads.
 */
using static CalabashFont.WpfFont;
using CalabashTools;
using DanmuPro.Model;
using DanmuPro.Model.Storage;
using System;
using System.IO;
using System.Text;
using System.Windows.Controls;

namespace DanmuPro.BLL
{
    /// <summary>
    /// Static helper class with no fields; every method builds its result from its arguments alone.
    /// The only outside state it touches is TempleteMap's singleton, FontBLL, AppBLL's template
    /// save path and the template config files on disk.
    /// </summary>
    class ObsBLL
    {
        #region 方法
        /// <summary>
        /// 转换成OBS json 配置对象
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        internal static ObsJsonModel.ObsJsonConfig ConvertToObsJsonConfig(ObsSettingModel.ItemObsListSetting.ShowItem item)
        {
            // A null item gives a null config rather than an exception, so callers must check the
            // result before serializing or sending it. ConvertToJson also turns a null object into
            // null, so the null passes straight through if the two calls are chained.
            if(item == null)
            {
                return null;
            }

            // A fresh config is built on every call and nothing is cached, so two calls for the
            // same item return separate objects. Sections that are skipped below keep whatever
            // defaults ObsJsonConfig's constructor and field initialisers give them.
            ObsJsonModel.ObsJsonConfig json = new ObsJsonModel.ObsJsonConfig();
            //弹幕助手列表名
            json.name = item.Name;
            //配置ID
            json.guid = item.Guid;
            // When StyleSetting is null the whole layout block is skipped. In that case template,
            // framework, animation, list_size, position and is_info stay at their default values,
            // and the overlay gets no size or position from this item.
            if(item.StyleSetting!=null)
            {
                //使用的模板
                json.templete = TempleteMap.Instance().QueryTempleteRuntimePath(item.StyleSetting.Template);
                //使用的框架
                json.framework = item.StyleSetting.Framework;
                //动画效果
                json.animation = item.StyleSetting.Animation;
                //列表：高度：宽度
                json.list_size = new ObsJsonModel.ObsJsonConfig.ListSize();
                // Height and width are copied as they are, with no clamping or unit conversion.
                // Whatever range the settings UI allows is exactly what the overlay receives.
                json.list_size.height = item.StyleSetting.Height;
                json.list_size.width = item.StyleSetting.Width;
                //列表：上边距：左边距
                json.position = new ObsJsonModel.ObsJsonConfig.ListPosition();
                // Left and top offsets are copied unchanged into the position object. Nothing here
                // checks them against list_size or against any screen bounds.
                json.position.left = item.StyleSetting.Left;
                json.position.top = item.StyleSetting.Top;

                // is_info is set inside the StyleSetting block even though it reads from
                // FunctSetting.InfoSetting. When StyleSetting is null, is_info therefore keeps its
                // default, while the separate info_room, info_obs, info_pc and info_valvozo flags
                // below are still filled in from InfoSetting.
                json.is_info = item.FunctSetting.InfoSetting.IsInfoMenu;
            }
            
            // Second block guarded on StyleSetting. It fills the background, frame, bar,
            // animation, split-line and show/hide groups, so a null StyleSetting leaves all of
            // those groups unset as well.
            if(item.StyleSetting!=null)
            {
            //列表：是否展示背景
            json.bg = new ObsJsonModel.ObsJsonConfig.ListBg();
            // The list background has two parts: a show flag and a colour. The colour is converted
            // to rgba text even when show is false, so the overlay always receives a valid colour
            // string for this field.
            json.bg.show = item.StyleSetting.IsListBg;
            json.bg.backgroundSplitForWScolor = ConvertColorStringToRGBA(item.StyleSetting.ListBgColor);
            //列表：展示边框
            json.frame = new ObsJsonModel.ObsJsonConfig.ListFrame();
            // The list frame carries its flag, its colour, its thickness and its rounded-corner
            // flag. The thickness is passed through numerically with no conversion.
            json.frame.is_frame = item.StyleSetting.IsListFrame;
            json.frame.borderSplitForWScolor = ConvertColorStringToRGBA(item.StyleSetting.ListFrameColor);
            json.frame.borderSplitForWSwidth = item.StyleSetting.ListFrameThickness;
            json.frame.is_round = item.StyleSetting.IsListFrameRound;
            //条目：展示背景
            json.bar_bg = new ObsJsonModel.ObsJsonConfig.BarBg();
            // Per-entry background. Same show-plus-colour pattern as the list background, but it
            // is driven by the Item* settings rather than the List* ones.
            json.bar_bg.is_bar_bg = item.StyleSetting.IsItemBg;
            json.bar_bg.backgroundSplitForWScolor = ConvertColorStringToRGBA(item.StyleSetting.ItemBgColor);
            //条目：展示边框
            json.bar_frame = new ObsJsonModel.ObsJsonConfig.BarFrame();
            // Per-entry border. It mirrors the list frame fields, including thickness and rounded
            // corners, but reads the Item* settings.
            json.bar_frame.is_bar_frame = item.StyleSetting.IsItemFrame;
            json.bar_frame.borderSplitForWScolor = ConvertColorStringToRGBA(item.StyleSetting.ItemFrameColor);
            json.bar_frame.borderSplitForWSwidth = item.StyleSetting.ItemFrameThickness;
            json.bar_frame.is_bar_round = item.StyleSetting.IsItemFrameRound;
            //条目：展示动画动画
            json.bar_anim = new ObsJsonModel.ObsJsonConfig.BarAnim();
            // Entry animation is an on/off flag plus a speed taken directly from ItemAnimSpeed. No
            // scaling is applied to the speed.
            json.bar_anim.is_bar_anim = item.StyleSetting.IsItemAnim;
            json.bar_anim.speed = item.StyleSetting.ItemAnimSpeed;
            //分割线：是否展示
            json.split_line = new ObsJsonModel.ObsJsonConfig.SplitLine();
            // The divider line between entries has a flag and a colour; the colour goes through
            // the same rgba conversion as the others.
            json.split_line.is_split = item.StyleSetting.IsSplitLine;
            json.split_line.backgroundSplitForWScolor = ConvertColorStringToRGBA(item.StyleSetting.SplitLineColor);
            //展示与消失
            json.show_style = new ObsJsonModel.ObsJsonConfig.ShowStyle();
            // The show/hide timing group copies the disappear flag, the lingering flag and the
            // number of seconds. The three values are copied independently, and nothing here
            // checks that they are consistent with each other.
            json.show_style.is_disapplear = item.StyleSetting.IsDisapplear;
            json.show_style.is_lingering = item.StyleSetting.IsLingering;
            json.show_style.disapplear_seconds = item.StyleSetting.DisapplearSeconds;
            }

            //信息：房间信息
            json.info_room = new ObsJsonModel.ObsJsonConfig.InfoRoom();
            json.info_room.is_room = item.FunctSetting.InfoSetting.IsRoom;
            // Font pattern used for each of the fifteen text sections below. FontBLL.GetWpfFont
            // resolves the stored font setting, and the result is split into family, size, style
            // and weight strings. The single local variable font is reassigned immediately before
            // each null check, so no section can inherit the previous section's font.
            WpfFontStyle font = FontBLL.GetWpfFont(item.FunctSetting.InfoSetting.RoomFont);
            if(font != null)
            {
                json.info_room.fontSplitForWSfamily = Convert.ToString(font.Family);
                // The size is cast to int, which truncates toward zero rather than rounding. For
                // example, a resolved fontSize of 14.7 becomes 14, and 11.99 becomes 11.
                json.info_room.fontSplitForWSsize = (int)font.fontSize;
                json.info_room.fontSplitForWSstyle = Convert.ToString(font.Style);
                json.info_room.fontSplitForWSweight = Convert.ToString(font.Weight);
            }
            else
            {
                // When no font could be resolved, the section falls back to fixed values: the
                // family from Encrypt.TEXT applied to the "Microsoft YaHei" literal, size 12, and
                // Encrypt.TEXT of "Normal" for both style and weight. Every font section in this
                // method uses this same fallback.
                json.info_room.fontSplitForWSfamily = CalabashTools.Encrypt.TEXT("Microsoft YaHei");
                json.info_room.fontSplitForWSsize = 12;
                json.info_room.fontSplitForWSstyle = CalabashTools.Encrypt.TEXT("Normal");
                json.info_room.fontSplitForWSweight = CalabashTools.Encrypt.TEXT("Normal");
            }
            // The room info block has a single colour for the whole block. Its sub-entries below
            // set only show, so their own color fields keep their defaults.
            json.info_room.color = ConvertColorStringToRGBA(item.FunctSetting.InfoSetting.RoomColor);
            // Each room statistic is a ShowAndColor carrying only the visibility flag. Together
            // these toggles decide which room numbers the overlay renders inside the info block.
            json.info_room.room_numdetail = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.info_room.room_numdetail.show = item.FunctSetting.InfoSetting.IsNumberDetail;
            json.info_room.numfans = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.info_room.numfans.show = item.FunctSetting.InfoSetting.IsNumberAudi;
            json.info_room.numfollow = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.info_room.numfollow.show = item.FunctSetting.InfoSetting.IsNumberFollow;
            json.info_room.numgift = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.info_room.numgift.show = item.FunctSetting.InfoSetting.IsNumberGift;
            json.info_room.guard = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.info_room.guard.show = item.FunctSetting.InfoSetting.IsGuard;
            json.info_room.lord = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.info_room.lord.show = item.FunctSetting.InfoSetting.IsLord;
            json.info_room.fans = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.info_room.fans.show = item.FunctSetting.InfoSetting.IsFans;
            json.info_room.room_others = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.info_room.room_others.show = item.FunctSetting.InfoSetting.IsOthers;

            //信息：OBS信息
            json.info_obs = new ObsJsonModel.ObsJsonConfig.InfoObs();
            // The OBS status block follows the same font and flag pattern as the room block, but
            // it uses two colours (normal and warning) instead of a single one.
            json.info_obs.is_obs = item.FunctSetting.InfoSetting.IsObs;
            font = FontBLL.GetWpfFont(item.FunctSetting.InfoSetting.ObsFont);
            if (font != null)
            {
                json.info_obs.fontSplitForWSfamily = Convert.ToString(font.Family);
                json.info_obs.fontSplitForWSsize = (int)font.fontSize;
                json.info_obs.fontSplitForWSstyle = Convert.ToString(font.Style);
                json.info_obs.fontSplitForWSweight = Convert.ToString(font.Weight);
            }
            else
            {
                json.info_obs.fontSplitForWSfamily = CalabashTools.Encrypt.TEXT("Microsoft YaHei");
                json.info_obs.fontSplitForWSsize = 12;
                json.info_obs.fontSplitForWSstyle = CalabashTools.Encrypt.TEXT("Normal");
                json.info_obs.fontSplitForWSweight = CalabashTools.Encrypt.TEXT("Normal");
            }
            // Here the normal and warning colours are wrapped in FontColor objects built from the
            // converted rgba strings, rather than being assigned to a plain color field. That
            // makes them a different shape in the JSON from the room block's colour.
            json.info_obs.normal = new ObsJsonModel.ObsJsonConfig.FontColor(ConvertColorStringToRGBA(item.FunctSetting.InfoSetting.ObsColor));
            json.info_obs.warning = new ObsJsonModel.ObsJsonConfig.FontColor(ConvertColorStringToRGBA(item.FunctSetting.InfoSetting.ObsWarningColor));
            // The frame-loss, FPS and bitrate toggles set only show. Their colouring comes from
            // the normal and warning FontColor objects above.
            json.info_obs.frame_loss = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.info_obs.frame_loss.show = item.FunctSetting.InfoSetting.IsFrameLoss;
            json.info_obs.fps = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.info_obs.fps.show = item.FunctSetting.InfoSetting.IsFPS;
            json.info_obs.bitrate = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.info_obs.bitrate.show = item.FunctSetting.InfoSetting.IsBitrate;
            
            //信息：PC信息
            json.info_pc = new ObsJsonModel.ObsJsonConfig.InfoPC();
            // The PC status block uses the same layout as the OBS block: a flag, a font, normal
            // and warning colours, and per-metric show toggles.
            json.info_pc.is_pc = item.FunctSetting.InfoSetting.IsPC;
            font = FontBLL.GetWpfFont(item.FunctSetting.InfoSetting.PCFont);
            if (font != null)
            {
                json.info_pc.fontSplitForWSfamily = Convert.ToString(font.Family);
                json.info_pc.fontSplitForWSsize = (int)font.fontSize;
                json.info_pc.fontSplitForWSstyle = Convert.ToString(font.Style);
                json.info_pc.fontSplitForWSweight = Convert.ToString(font.Weight);
            }
            else
            {
                json.info_pc.fontSplitForWSfamily = Encrypt.TEXT("Microsoft YaHei");
                json.info_pc.fontSplitForWSsize = 12;
                json.info_pc.fontSplitForWSstyle = Encrypt.TEXT("Normal");
                json.info_pc.fontSplitForWSweight = Encrypt.TEXT("Normal");
            }
            // The normal and warning colours for the PC block use FontColor wrappers, matching
            // info_obs so that both blocks serialize in the same shape.
            json.info_pc.normal = new ObsJsonModel.ObsJsonConfig.FontColor(ConvertColorStringToRGBA(item.FunctSetting.InfoSetting.PCColor));
            json.info_pc.warning = new ObsJsonModel.ObsJsonConfig.FontColor(ConvertColorStringToRGBA(item.FunctSetting.InfoSetting.PCWarningColor));
            // The CPU and memory usage toggles carry only show. Which colour applies is left to
            // the overlay, using the normal and warning values above.
            json.info_pc.cpurate = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.info_pc.cpurate.show = item.FunctSetting.InfoSetting.IsCpuRate;
            json.info_pc.memoryrate = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.info_pc.memoryrate.show = item.FunctSetting.InfoSetting.IsMemoryRate;

            //信息：小火炉信息
            json.info_valvozo = new ObsJsonModel.ObsJsonConfig.InfoVALVOZO();
            // The valvozo info block has the same shape as the room block: one flag, one font, one
            // colour, and several show-only toggles.
            json.info_valvozo.is_valvozo = item.FunctSetting.InfoSetting.IsValvozo;
            font = FontBLL.GetWpfFont(item.FunctSetting.InfoSetting.ValvozoFont);
            if (font != null)
            {
                json.info_valvozo.fontSplitForWSfamily = Convert.ToString(font.Family);
                json.info_valvozo.fontSplitForWSsize = (int)font.fontSize;
                json.info_valvozo.fontSplitForWSstyle = Convert.ToString(font.Style);
                json.info_valvozo.fontSplitForWSweight = Convert.ToString(font.Weight);
            }
            else
            {
                json.info_valvozo.fontSplitForWSfamily = Encrypt.TEXT("Microsoft YaHei");
                json.info_valvozo.fontSplitForWSsize = 12;
                json.info_valvozo.fontSplitForWSstyle = Encrypt.TEXT("Normal");
                json.info_valvozo.fontSplitForWSweight = Encrypt.TEXT("Normal");
            }
            // A single colour applies to the whole valvozo block. The seven sub-entries that
            // follow set only their show flag.
            json.info_valvozo.color = ConvertColorStringToRGBA(item.FunctSetting.InfoSetting.ValvozoColor);
            json.info_valvozo.valvozo_startsecond = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.info_valvozo.valvozo_startsecond.show = item.FunctSetting.InfoSetting.IsValvozoStartSecond;
            json.info_valvozo.valvozo_stampnow = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.info_valvozo.valvozo_stampnow.show = item.FunctSetting.InfoSetting.IsValvozoStampNow;
            json.info_valvozo.valvozo_numdanmu = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.info_valvozo.valvozo_numdanmu.show = item.FunctSetting.InfoSetting.IsValvozoNumberDanmu;
            json.info_valvozo.valvozo_numgift = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.info_valvozo.valvozo_numgift.show = item.FunctSetting.InfoSetting.IsValvozoNumberGift;
            json.info_valvozo.valvozo_newfollow = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.info_valvozo.valvozo_newfollow.show = item.FunctSetting.InfoSetting.IsValvozoNewFollow;
            json.info_valvozo.valvozo_numspeaker = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.info_valvozo.valvozo_numspeaker.show = item.FunctSetting.InfoSetting.IsValvozoNumSpeaker;
            json.info_valvozo.valvozo_top = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.info_valvozo.valvozo_top.show = item.FunctSetting.InfoSetting.IsValvozoTop;

            //弹幕：观众弹幕
            json.dm_fans = new ObsJsonModel.ObsJsonConfig.DanmuFans();
            // The audience danmu block is the first message-type section. From here on, most
            // ShowAndColor entries receive both a show flag and an rgba colour, and each section
            // ends with a format value copied through unchanged.
            json.dm_fans.show_fans = item.FunctSetting.DanmuSetting.ShowAudience;
            font = FontBLL.GetWpfFont(item.FunctSetting.DanmuSetting.AudiDanmuFont);
            if (font != null)
            {
                json.dm_fans.fontSplitForWSfamily = Convert.ToString(font.Family);
                json.dm_fans.fontSplitForWSsize = (int)font.fontSize;
                json.dm_fans.fontSplitForWSstyle = Convert.ToString(font.Style);
                json.dm_fans.fontSplitForWSweight = Convert.ToString(font.Weight);
            }
            else
            {
                json.dm_fans.fontSplitForWSfamily = Encrypt.TEXT("Microsoft YaHei");
                json.dm_fans.fontSplitForWSsize = 12;
                json.dm_fans.fontSplitForWSstyle = Encrypt.TEXT("Normal");
                json.dm_fans.fontSplitForWSweight = Encrypt.TEXT("Normal");
            }
            // The icon entry sets only show. Unlike the other entries in this section, it gets no
            // colour.
            json.dm_fans.icon = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_fans.icon.show = item.FunctSetting.DanmuSetting.IsAudiIcon;
            json.dm_fans.role = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_fans.role.show = item.FunctSetting.DanmuSetting.IsAudiRole;
            // The role colour is converted even when IsAudiRole is false. Every entry in this
            // section gets a valid rgba string whatever its visibility.
            json.dm_fans.role.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.AudiRoleColor);
            json.dm_fans.user_name = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_fans.user_name.show = item.FunctSetting.DanmuSetting.IsAudiName;
            json.dm_fans.user_name.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.AudiNameColor);
            json.dm_fans.content = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_fans.content.show = item.FunctSetting.DanmuSetting.IsAudiContent;
            json.dm_fans.content.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.AudiContentColor);
            json.dm_fans.level = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_fans.level.show = item.FunctSetting.DanmuSetting.IsAudiLevel;
            json.dm_fans.level.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.AudiLevelColor);
            json.dm_fans.rankroom = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_fans.rankroom.show = item.FunctSetting.DanmuSetting.IsAudiRankRoom;
            json.dm_fans.rankroom.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.AudiRankRoomColor);
            json.dm_fans.ranklord = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_fans.ranklord.show = item.FunctSetting.DanmuSetting.IsAudiRankLord;
            json.dm_fans.ranklord.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.AudiRankLordColor);
            json.dm_fans.vip = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_fans.vip.show = item.FunctSetting.DanmuSetting.IsAudiVIP;
            json.dm_fans.vip.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.AudiVIPColor);
            json.dm_fans.time = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_fans.time.show = item.FunctSetting.DanmuSetting.IsAudiTime;
            json.dm_fans.time.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.AudiTimeColor);
            json.dm_fans.fans_indi = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_fans.fans_indi.show = item.FunctSetting.DanmuSetting.IsAudiIndividual;
            json.dm_fans.fans_indi.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.AudiIndividualColor);
            // The format value is copied verbatim from AudiFormat. No parsing or validation
            // happens here, so any placeholder syntax it contains is interpreted only by whatever
            // consumes the JSON.
            json.dm_fans.fans_format = item.FunctSetting.DanmuSetting.AudiFormat;

            //弹幕：主播弹幕
            json.dm_anchor = new ObsJsonModel.ObsJsonConfig.DanmuAnchor();
            // The anchor danmu block is field-for-field the same as the audience block, but it
            // reads the Anchor* settings. A change to one of the two blocks usually needs the
            // matching change in the other.
            json.dm_anchor.show_anchor = item.FunctSetting.DanmuSetting.ShowAnchor;
            font = FontBLL.GetWpfFont(item.FunctSetting.DanmuSetting.AnchorDanmuFont);
            if (font != null)
            {
                json.dm_anchor.fontSplitForWSfamily = Convert.ToString(font.Family);
                json.dm_anchor.fontSplitForWSsize = (int)font.fontSize;
                json.dm_anchor.fontSplitForWSstyle = Convert.ToString(font.Style);
                json.dm_anchor.fontSplitForWSweight = Convert.ToString(font.Weight);
            }
            else
            {
                json.dm_anchor.fontSplitForWSfamily = Encrypt.TEXT("Microsoft YaHei");
                json.dm_anchor.fontSplitForWSsize = 12;
                json.dm_anchor.fontSplitForWSstyle = Encrypt.TEXT("Normal");
                json.dm_anchor.fontSplitForWSweight = Encrypt.TEXT("Normal");
            }
            json.dm_anchor.icon = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_anchor.icon.show = item.FunctSetting.DanmuSetting.IsAnchorIcon;
            json.dm_anchor.role = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_anchor.role.show = item.FunctSetting.DanmuSetting.IsAnchorRole;
            json.dm_anchor.role.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.AnchorRoleColor);
            json.dm_anchor.user_name = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_anchor.user_name.show = item.FunctSetting.DanmuSetting.IsAnchorName;
            json.dm_anchor.user_name.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.AnchorNameColor);
            json.dm_anchor.content = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_anchor.content.show = item.FunctSetting.DanmuSetting.IsAnchorContent;
            json.dm_anchor.content.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.AnchorContentColor);
            json.dm_anchor.level = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_anchor.level.show = item.FunctSetting.DanmuSetting.IsAnchorLevel;
            json.dm_anchor.level.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.AnchorLevelColor);
            json.dm_anchor.rankroom = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_anchor.rankroom.show = item.FunctSetting.DanmuSetting.IsAnchorRankRoom;
            json.dm_anchor.rankroom.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.AnchorRankRoomColor);
            json.dm_anchor.ranklord = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_anchor.ranklord.show = item.FunctSetting.DanmuSetting.IsAnchorRankLord;
            json.dm_anchor.ranklord.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.AnchorRankLordColor);
            json.dm_anchor.vip = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_anchor.vip.show = item.FunctSetting.DanmuSetting.IsAnchorVIP;
            json.dm_anchor.vip.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.AnchorVIPColor);
            json.dm_anchor.time = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_anchor.time.show = item.FunctSetting.DanmuSetting.IsAnchorTime;
            json.dm_anchor.time.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.AnchorTimeColor);
            json.dm_anchor.anchor_indi = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_anchor.anchor_indi.show = item.FunctSetting.DanmuSetting.IsAnchorIndividual;
            json.dm_anchor.anchor_indi.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.AnchorIndividualColor);
            // The anchor format is copied verbatim, the same way as fans_format above.
            json.dm_anchor.anchor_format = item.FunctSetting.DanmuSetting.AnchorFormat;

            //弹幕：超管弹幕
            json.dm_super = new ObsJsonModel.ObsJsonConfig.DanmuSuper();
            // The super-admin danmu block has fewer entries than the audience and anchor blocks:
            // it sets no level, rankroom, ranklord or vip objects. Those fields keep their
            // defaults in the JSON.
            json.dm_super.show_super = item.FunctSetting.DanmuSetting.ShowSuper;
            font = FontBLL.GetWpfFont(item.FunctSetting.DanmuSetting.SuperDanmuFont);
            if (font != null)
            {
                json.dm_super.fontSplitForWSfamily = Convert.ToString(font.Family);
                json.dm_super.fontSplitForWSsize = (int)font.fontSize;
                json.dm_super.fontSplitForWSstyle = Convert.ToString(font.Style);
                json.dm_super.fontSplitForWSweight = Convert.ToString(font.Weight);
            }
            else
            {
                json.dm_super.fontSplitForWSfamily = Encrypt.TEXT("Microsoft YaHei");
                json.dm_super.fontSplitForWSsize = 12;
                json.dm_super.fontSplitForWSstyle = Encrypt.TEXT("Normal");
                json.dm_super.fontSplitForWSweight = Encrypt.TEXT("Normal");
            }
            json.dm_super.icon = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_super.icon.show = item.FunctSetting.DanmuSetting.IsSuperIcon;
            json.dm_super.role = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_super.role.show = item.FunctSetting.DanmuSetting.IsSuperRole;
            json.dm_super.role.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.SuperRoleColor);
            json.dm_super.user_name = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_super.user_name.show = item.FunctSetting.DanmuSetting.IsSuperName;
            json.dm_super.user_name.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.SuperNameColor);
            json.dm_super.content = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_super.content.show = item.FunctSetting.DanmuSetting.IsSuperContent;
            json.dm_super.content.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.SuperContentColor);
            // The time and individual entries for super-admin messages follow the same
            // show-plus-colour pattern, and super_format is copied unchanged.
            json.dm_super.time = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_super.time.show = item.FunctSetting.DanmuSetting.IsSuperTime;
            json.dm_super.time.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.SuperTimeColor);
            json.dm_super.super_indi = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_super.super_indi.show = item.FunctSetting.DanmuSetting.IsSuperIndividual;
            json.dm_super.super_indi.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.SuperIndividualColor);
            json.dm_super.super_format = item.FunctSetting.DanmuSetting.SuperFormat;

            //弹幕：房管弹幕
            json.dm_rm = new ObsJsonModel.ObsJsonConfig.DanmuRoomManager();
            // The room-manager danmu block mirrors the audience block fully, including level, both
            // rank entries and vip, and reads the Manager* settings.
            json.dm_rm.show_rm = item.FunctSetting.DanmuSetting.ShowManager;
            font = FontBLL.GetWpfFont(item.FunctSetting.DanmuSetting.ManagerDanmuFont);
            if (font != null)
            {
                json.dm_rm.fontSplitForWSfamily = Convert.ToString(font.Family);
                json.dm_rm.fontSplitForWSsize = (int)font.fontSize;
                json.dm_rm.fontSplitForWSstyle = Convert.ToString(font.Style);
                json.dm_rm.fontSplitForWSweight = Convert.ToString(font.Weight);
            }
            else
            {
                json.dm_rm.fontSplitForWSfamily = Encrypt.TEXT("Microsoft YaHei");
                json.dm_rm.fontSplitForWSsize = 12;
                json.dm_rm.fontSplitForWSstyle = Encrypt.TEXT("Normal");
                json.dm_rm.fontSplitForWSweight = Encrypt.TEXT("Normal");
            }
            json.dm_rm.icon = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_rm.icon.show = item.FunctSetting.DanmuSetting.IsManagerIcon;
            json.dm_rm.role = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_rm.role.show = item.FunctSetting.DanmuSetting.IsManagerRole;
            json.dm_rm.role.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.ManagerRoleColor);
            json.dm_rm.user_name = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_rm.user_name.show = item.FunctSetting.DanmuSetting.IsManagerName;
            json.dm_rm.user_name.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.ManagerNameColor);
            json.dm_rm.content = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_rm.content.show = item.FunctSetting.DanmuSetting.IsManagerContent;
            json.dm_rm.content.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.ManagerContentColor);
            json.dm_rm.level = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_rm.level.show = item.FunctSetting.DanmuSetting.IsManagerLevel;
            json.dm_rm.level.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.ManagerLevelColor);
            json.dm_rm.rankroom = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_rm.rankroom.show = item.FunctSetting.DanmuSetting.IsManagerRankRoom;
            json.dm_rm.rankroom.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.ManagerRankRoomColor);
            json.dm_rm.ranklord = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_rm.ranklord.show = item.FunctSetting.DanmuSetting.IsManagerRankLord;
            json.dm_rm.ranklord.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.ManagerRankLordColor);
            json.dm_rm.vip = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_rm.vip.show = item.FunctSetting.DanmuSetting.IsManagerVIP;
            json.dm_rm.vip.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.ManagerVIPColor);
            json.dm_rm.time = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_rm.time.show = item.FunctSetting.DanmuSetting.IsManagerTime;
            json.dm_rm.time.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.ManagerTimeColor);
            json.dm_rm.rm_indi = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.dm_rm.rm_indi.show = item.FunctSetting.DanmuSetting.IsManagerIndividual;
            json.dm_rm.rm_indi.color = ConvertColorStringToRGBA(item.FunctSetting.DanmuSetting.ManagerIndividualColor);
            // The manager format string is passed through without any checks.
            json.dm_rm.rm_format = item.FunctSetting.DanmuSetting.ManagerFormat;

            //礼物：免费礼物
            json.gift_free = new ObsJsonModel.ObsJsonConfig.GiftFree();
            font = FontBLL.GetWpfFont(item.FunctSetting.GiftSetting.FreeFont);
            if (font != null)
            {
                json.gift_free.fontSplitForWSfamily = Convert.ToString(font.Family);
                json.gift_free.fontSplitForWSsize = (int)font.fontSize;
                json.gift_free.fontSplitForWSstyle = Convert.ToString(font.Style);
                json.gift_free.fontSplitForWSweight = Convert.ToString(font.Weight);
            }
            else
            {
                json.gift_free.fontSplitForWSfamily = Encrypt.TEXT("Microsoft YaHei");
                json.gift_free.fontSplitForWSsize = 12;
                json.gift_free.fontSplitForWSstyle = Encrypt.TEXT("Normal");
                json.gift_free.fontSplitForWSweight = Encrypt.TEXT("Normal");
            }
            // The free gift icon is show-only. All the other free gift entries below get both show
            // and a converted colour.
            json.gift_free.icon = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_free.icon.show = item.FunctSetting.GiftSetting.IsFreeUserIcon;
            json.gift_free.gift_name = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_free.gift_name.show = item.FunctSetting.GiftSetting.IsFreeName;
            json.gift_free.gift_name.color = ConvertColorStringToRGBA(item.FunctSetting.GiftSetting.FreeNameColor);
            json.gift_free.gift_number = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_free.gift_number.show = item.FunctSetting.GiftSetting.IsFreeNumber;
            json.gift_free.gift_number.color = ConvertColorStringToRGBA(item.FunctSetting.GiftSetting.FreeNumberColor);
            json.gift_free.gift_combo = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_free.gift_combo.show = item.FunctSetting.GiftSetting.IsFreeCombo;
            json.gift_free.gift_combo.color = ConvertColorStringToRGBA(item.FunctSetting.GiftSetting.FreeComboColor);
            json.gift_free.user_name = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_free.user_name.show = item.FunctSetting.GiftSetting.IsFreeUserName;
            json.gift_free.user_name.color = ConvertColorStringToRGBA(item.FunctSetting.GiftSetting.FreeUserNameColor);
            json.gift_free.level = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_free.level.show = item.FunctSetting.GiftSetting.IsFreeUserLevel;
            json.gift_free.level.color = ConvertColorStringToRGBA(item.FunctSetting.GiftSetting.FreeUserLevelColor);
            json.gift_free.rank = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_free.rank.show = item.FunctSetting.GiftSetting.IsFreeUserRank;
            json.gift_free.rank.color = ConvertColorStringToRGBA(item.FunctSetting.GiftSetting.FreeUserRankColor);
            json.gift_free.rankroom = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_free.rankroom.show = item.FunctSetting.GiftSetting.IsFreeRoomRank;
            json.gift_free.rankroom.color = ConvertColorStringToRGBA(item.FunctSetting.GiftSetting.FreeRoomRankColor);
            json.gift_free.ranklord = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_free.ranklord.show = item.FunctSetting.GiftSetting.IsFreeRankLord;
            json.gift_free.ranklord.color = ConvertColorStringToRGBA(item.FunctSetting.GiftSetting.FreeRankLordColor);
            json.gift_free.vip = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_free.vip.show = item.FunctSetting.GiftSetting.IsFreeVip;
            json.gift_free.vip.color = ConvertColorStringToRGBA(item.FunctSetting.GiftSetting.FreeVipColor);
            json.gift_free.time = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_free.time.show = item.FunctSetting.GiftSetting.IsFreeTime;
            json.gift_free.time.color = ConvertColorStringToRGBA(item.FunctSetting.GiftSetting.FreeTimeColor);
            json.gift_free.free_indi = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_free.free_indi.show = item.FunctSetting.GiftSetting.IsFreeIndividual;
            json.gift_free.free_indi.color = ConvertColorStringToRGBA(item.FunctSetting.GiftSetting.FreeIndividualColor);
            // The free gift format is copied verbatim, the same as the other format fields.
            json.gift_free.free_format = item.FunctSetting.GiftSetting.FreeFormat;

            //礼物：付费礼物
            json.gift_pay = new ObsJsonModel.ObsJsonConfig.GiftPay();
            font = FontBLL.GetWpfFont(item.FunctSetting.GiftSetting.PayFont);
            if (font != null)
            {
                json.gift_pay.fontSplitForWSfamily = Convert.ToString(font.Family);
                json.gift_pay.fontSplitForWSsize = (int)font.fontSize;
                json.gift_pay.fontSplitForWSstyle = Convert.ToString(font.Style);
                json.gift_pay.fontSplitForWSweight = Convert.ToString(font.Weight);
            }
            else
            {
                json.gift_pay.fontSplitForWSfamily = Encrypt.TEXT("Microsoft YaHei");
                json.gift_pay.fontSplitForWSsize = 12;
                json.gift_pay.fontSplitForWSstyle = Encrypt.TEXT("Normal");
                json.gift_pay.fontSplitForWSweight = Encrypt.TEXT("Normal");
            }
            json.gift_pay.icon = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_pay.icon.show = item.FunctSetting.GiftSetting.IsPayUserIcon;
            json.gift_pay.gift_name = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_pay.gift_name.show = item.FunctSetting.GiftSetting.IsPayName;
            json.gift_pay.gift_name.color = ConvertColorStringToRGBA(item.FunctSetting.GiftSetting.PayNameColor);
            json.gift_pay.gift_number = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_pay.gift_number.show = item.FunctSetting.GiftSetting.IsPayNumber;
            json.gift_pay.gift_number.color = ConvertColorStringToRGBA(item.FunctSetting.GiftSetting.PayNumberColor);
            json.gift_pay.gift_combo = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_pay.gift_combo.show = item.FunctSetting.GiftSetting.IsPayCombo;
            json.gift_pay.gift_combo.color = ConvertColorStringToRGBA(item.FunctSetting.GiftSetting.PayComboColor);
            json.gift_pay.user_name = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_pay.user_name.show = item.FunctSetting.GiftSetting.IsPayUserName;
            json.gift_pay.user_name.color = ConvertColorStringToRGBA(item.FunctSetting.GiftSetting.PayUserNameColor);
            json.gift_pay.level = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_pay.level.show = item.FunctSetting.GiftSetting.IsPayUserLevel;
            json.gift_pay.level.color = ConvertColorStringToRGBA(item.FunctSetting.GiftSetting.PayUserLevelColor);
            json.gift_pay.rank = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_pay.rank.show = item.FunctSetting.GiftSetting.IsPayUserRank;
            json.gift_pay.rank.color = ConvertColorStringToRGBA(item.FunctSetting.GiftSetting.PayUserRankColor);
            json.gift_pay.rankroom = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_pay.rankroom.show = item.FunctSetting.GiftSetting.IsPayRoomRank;
            json.gift_pay.rankroom.color = ConvertColorStringToRGBA(item.FunctSetting.GiftSetting.PayRoomRankColor);
            json.gift_pay.ranklord = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_pay.ranklord.show = item.FunctSetting.GiftSetting.IsPayRankLord;
            json.gift_pay.ranklord.color = ConvertColorStringToRGBA(item.FunctSetting.GiftSetting.PayRankLordColor);
            json.gift_pay.vip = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_pay.vip.show = item.FunctSetting.GiftSetting.IsPayVip;
            json.gift_pay.vip.color = ConvertColorStringToRGBA(item.FunctSetting.GiftSetting.PayVipColor);
            json.gift_pay.time = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_pay.time.show = item.FunctSetting.GiftSetting.IsPayTime;
            json.gift_pay.time.color = ConvertColorStringToRGBA(item.FunctSetting.GiftSetting.PayTimeColor);
            json.gift_pay.pay_indi = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.gift_pay.pay_indi.show = item.FunctSetting.GiftSetting.IsPayIndividual;
            json.gift_pay.pay_indi.color = ConvertColorStringToRGBA(item.FunctSetting.GiftSetting.PayIndividualColor);
            // The paid gift format string is copied without changes.
            json.gift_pay.pay_format = item.FunctSetting.GiftSetting.PayFormat;

            //进场：普通用户
            json.join_n = new ObsJsonModel.ObsJsonConfig.JoinNormal();
            font = FontBLL.GetWpfFont(item.FunctSetting.JoinSetting.JoinFont);
            if (font != null)
            {
                json.join_n.fontSplitForWSfamily = Convert.ToString(font.Family);
                json.join_n.fontSplitForWSsize = (int)font.fontSize;
                json.join_n.fontSplitForWSstyle = Convert.ToString(font.Style);
                json.join_n.fontSplitForWSweight = Convert.ToString(font.Weight);
            }
            else
            {
                json.join_n.fontSplitForWSfamily = Encrypt.TEXT("Microsoft YaHei");
                json.join_n.fontSplitForWSsize = 12;
                json.join_n.fontSplitForWSstyle = Encrypt.TEXT("Normal");
                json.join_n.fontSplitForWSweight = Encrypt.TEXT("Normal");
            }
            // The entrance icon is show-only; all the other entries in this block carry a colour.
            json.join_n.icon = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.join_n.icon.show = item.FunctSetting.JoinSetting.IsUserIcon;
            json.join_n.role = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.join_n.role.show = item.FunctSetting.JoinSetting.IsRole;
            json.join_n.role.color = ConvertColorStringToRGBA(item.FunctSetting.JoinSetting.RoleColor);
            json.join_n.user_name = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.join_n.user_name.show = item.FunctSetting.JoinSetting.IsUser;
            json.join_n.user_name.color = ConvertColorStringToRGBA(item.FunctSetting.JoinSetting.UserColor);
            json.join_n.vehicle = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.join_n.vehicle.show = item.FunctSetting.JoinSetting.IsVehicle;
            json.join_n.vehicle.color = ConvertColorStringToRGBA(item.FunctSetting.JoinSetting.VehicleColor);
            json.join_n.action = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.join_n.action.show = item.FunctSetting.JoinSetting.IsJoinAct;
            json.join_n.action.color = ConvertColorStringToRGBA(item.FunctSetting.JoinSetting.JoinActColor);
            json.join_n.level = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.join_n.level.show = item.FunctSetting.JoinSetting.IsLevel;
            json.join_n.level.color = ConvertColorStringToRGBA(item.FunctSetting.JoinSetting.LevelColor);
            json.join_n.rank = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.join_n.rank.show = item.FunctSetting.JoinSetting.IsRank;
            json.join_n.rank.color = ConvertColorStringToRGBA(item.FunctSetting.JoinSetting.RoleColor);
            json.join_n.rankroom = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.join_n.rankroom.show = item.FunctSetting.JoinSetting.IsRoomRank;
            json.join_n.rankroom.color = ConvertColorStringToRGBA(item.FunctSetting.JoinSetting.RoomRankColor);
            json.join_n.ranklord = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.join_n.ranklord.show = item.FunctSetting.JoinSetting.IsRankLord;
            json.join_n.ranklord.color = ConvertColorStringToRGBA(item.FunctSetting.JoinSetting.RankLordColor);
            json.join_n.vip = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.join_n.vip.show = item.FunctSetting.JoinSetting.IsVip;
            json.join_n.vip.color = ConvertColorStringToRGBA(item.FunctSetting.JoinSetting.VipColor);
            json.join_n.time = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.join_n.time.show = item.FunctSetting.JoinSetting.IsJoinTime;
            json.join_n.time.color = ConvertColorStringToRGBA(item.FunctSetting.JoinSetting.JoinTimeColor);
            json.join_n.join_indi = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.join_n.join_indi.show = item.FunctSetting.JoinSetting.IsJoinIndividual;
            json.join_n.join_indi.color = ConvertColorStringToRGBA(item.FunctSetting.JoinSetting.JoinIndividualColor);
            // The entrance format is copied verbatim from JoinFormat.
            json.join_n.join_format = item.FunctSetting.JoinSetting.JoinFormat;

            //进场：超管进场
            json.join_super = new ObsJsonModel.ObsJsonConfig.JoinSuper();
            font = FontBLL.GetWpfFont(item.FunctSetting.JoinSetting.SuperFont);
            if (font != null)
            {
                json.join_super.fontSplitForWSfamily = Convert.ToString(font.Family);
                json.join_super.fontSplitForWSsize = (int)font.fontSize;
                json.join_super.fontSplitForWSstyle = Convert.ToString(font.Style);
                json.join_super.fontSplitForWSweight = Convert.ToString(font.Weight);
            }
            else
            {
                json.join_super.fontSplitForWSfamily = Encrypt.TEXT("Microsoft YaHei");
                json.join_super.fontSplitForWSsize = 12;
                json.join_super.fontSplitForWSstyle = Encrypt.TEXT("Normal");
                json.join_super.fontSplitForWSweight = Encrypt.TEXT("Normal");
            }
            json.join_super.icon = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.join_super.icon.show = item.FunctSetting.JoinSetting.IsSuperUserIcon;
            json.join_super.role = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.join_super.role.show = item.FunctSetting.JoinSetting.IsSuperRole;
            json.join_super.role.color = ConvertColorStringToRGBA(item.FunctSetting.JoinSetting.SuperRoleColor);
            json.join_super.user_name = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.join_super.user_name.show = item.FunctSetting.JoinSetting.IsSuperUser;
            json.join_super.user_name.color = ConvertColorStringToRGBA(item.FunctSetting.JoinSetting.SuperUserColor);
            json.join_super.time = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.join_super.time.show = item.FunctSetting.JoinSetting.IsSuperJoinTime;
            json.join_super.time.color = ConvertColorStringToRGBA(item.FunctSetting.JoinSetting.SuperJoinTimeColor);
            json.join_super.join_super_indi = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.join_super.join_super_indi.show = item.FunctSetting.JoinSetting.IsSuperJoinIndividual;
            json.join_super.join_super_indi.color = ConvertColorStringToRGBA(item.FunctSetting.JoinSetting.SuperJoinIndividualColor);
            // The super-admin entrance format is copied from JoinSetting.SuperFormat, not from a
            // separate settings object.
            json.join_super.join_super_format = item.FunctSetting.JoinSetting.SuperFormat;

            //关注
            json.follow = new ObsJsonModel.ObsJsonConfig.Follow();
            font = FontBLL.GetWpfFont(item.FunctSetting.FollowSetting.ContentFont);
            if (font != null)
            {
                json.follow.fontSplitForWSfamily = Convert.ToString(font.Family);
                json.follow.fontSplitForWSsize = (int)font.fontSize;
                json.follow.fontSplitForWSstyle = Convert.ToString(font.Style);
                json.follow.fontSplitForWSweight = Convert.ToString(font.Weight);
            }
            else
            {
                json.follow.fontSplitForWSfamily = Encrypt.TEXT("Microsoft YaHei");
                json.follow.fontSplitForWSsize = 12;
                json.follow.fontSplitForWSstyle = Encrypt.TEXT("Normal");
                json.follow.fontSplitForWSweight = Encrypt.TEXT("Normal");
            }
            json.follow.icon = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.follow.icon.show = item.FunctSetting.FollowSetting.IsUserIcon;
            json.follow.role = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.follow.role.show = item.FunctSetting.FollowSetting.IsRole;
            json.follow.role.color = ConvertColorStringToRGBA(item.FunctSetting.FollowSetting.RoleColor);
            json.follow.user_name = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.follow.user_name.show = item.FunctSetting.FollowSetting.IsUser;
            json.follow.user_name.color = ConvertColorStringToRGBA(item.FunctSetting.FollowSetting.UserColor);
            json.follow.level = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.follow.level.show = item.FunctSetting.FollowSetting.IsLevel;
            json.follow.level.color = ConvertColorStringToRGBA(item.FunctSetting.FollowSetting.LevelColor);
            json.follow.rank = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.follow.rank.show = item.FunctSetting.FollowSetting.IsRank;
            json.follow.rank.color = ConvertColorStringToRGBA(item.FunctSetting.FollowSetting.RoleColor);
            json.follow.rankroom = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.follow.rankroom.show = item.FunctSetting.FollowSetting.IsRoomRank;
            json.follow.rankroom.color = ConvertColorStringToRGBA(item.FunctSetting.FollowSetting.RoomRankColor);
            json.follow.ranklord = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.follow.ranklord.show = item.FunctSetting.FollowSetting.IsRankLord;
            json.follow.ranklord.color = ConvertColorStringToRGBA(item.FunctSetting.FollowSetting.RankLordColor);
            json.follow.vip = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.follow.vip.show = item.FunctSetting.FollowSetting.IsVip;
            json.follow.vip.color = ConvertColorStringToRGBA(item.FunctSetting.FollowSetting.VipColor);
            json.follow.time = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.follow.time.show = item.FunctSetting.FollowSetting.IsFollowTime;
            json.follow.time.color = ConvertColorStringToRGBA(item.FunctSetting.FollowSetting.FollowTimeColor);
            json.follow.follow_indi = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.follow.follow_indi.show = item.FunctSetting.FollowSetting.IsFollowIndividual;
            json.follow.follow_indi.color = ConvertColorStringToRGBA(item.FunctSetting.FollowSetting.FollowIndividualColor);
            // The follow format is copied unchanged.
            json.follow.follow_format = item.FunctSetting.FollowSetting.FollowFormat;

            //通知
            json.notice = new ObsJsonModel.ObsJsonConfig.Notice();
            font = FontBLL.GetWpfFont(item.FunctSetting.NoticeSetting.ContentFont);
            if (font != null)
            {
                json.notice.fontSplitForWSfamily = Convert.ToString(font.Family);
                json.notice.fontSplitForWSsize = (int)font.fontSize;
                json.notice.fontSplitForWSstyle = Convert.ToString(font.Style);
                json.notice.fontSplitForWSweight = Convert.ToString(font.Weight);
            }
            else
            {
                json.notice.fontSplitForWSfamily = Encrypt.TEXT("Microsoft YaHei");
                json.notice.fontSplitForWSsize = 12;
                json.notice.fontSplitForWSstyle = Encrypt.TEXT("Normal");
                json.notice.fontSplitForWSweight = Encrypt.TEXT("Normal");
            }
            json.notice.notice = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.notice.notice.show = item.FunctSetting.NoticeSetting.IsInfo;
            json.notice.notice.color = ConvertColorStringToRGBA(item.FunctSetting.NoticeSetting.InfoColor);
            json.notice.err = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.notice.err.show = item.FunctSetting.NoticeSetting.IsErr;
            json.notice.err.color = ConvertColorStringToRGBA(item.FunctSetting.NoticeSetting.ErrColor);
            json.notice.warning = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.notice.warning.show = item.FunctSetting.NoticeSetting.IsWarning;
            json.notice.warning.color = ConvertColorStringToRGBA(item.FunctSetting.NoticeSetting.WarningColor);

            //签到
            json.signin = new ObsJsonModel.ObsJsonConfig.SignIn();
            font = FontBLL.GetWpfFont(item.FunctSetting.SignInSetting.ContentFont);
            if (font != null)
            {
                json.signin.fontSplitForWSfamily = Convert.ToString(font.Family);
                json.signin.fontSplitForWSsize = (int)font.fontSize;
                json.signin.fontSplitForWSstyle = Convert.ToString(font.Style);
                json.signin.fontSplitForWSweight = Convert.ToString(font.Weight);
            }
            else
            {
                json.signin.fontSplitForWSfamily = Encrypt.TEXT("Microsoft YaHei");
                json.signin.fontSplitForWSsize = 12;
                json.signin.fontSplitForWSstyle = Encrypt.TEXT("Normal");
                json.signin.fontSplitForWSweight = Encrypt.TEXT("Normal");
            }
            json.signin.icon = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.signin.icon.show = item.FunctSetting.SignInSetting.IsUserIcon;
            json.signin.role = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.signin.role.show = item.FunctSetting.SignInSetting.IsRole;
            json.signin.role.color = ConvertColorStringToRGBA(item.FunctSetting.SignInSetting.RoleColor);
            json.signin.user_name = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.signin.user_name.show = item.FunctSetting.SignInSetting.IsUser;
            json.signin.user_name.color = ConvertColorStringToRGBA(item.FunctSetting.SignInSetting.UserColor);
            json.signin.content = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.signin.content.show = item.FunctSetting.SignInSetting.IsContent;
            json.signin.content.color = ConvertColorStringToRGBA(item.FunctSetting.SignInSetting.ContentColor);
            json.signin.level = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.signin.level.show = item.FunctSetting.SignInSetting.IsLevel;
            json.signin.level.color = ConvertColorStringToRGBA(item.FunctSetting.SignInSetting.LevelColor);
            json.signin.rank = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            // Rank visibility for sign-in is fixed to false rather than read from SignInSetting.
            // No setting can turn this entry on, although its colour is still converted and sent.
            json.signin.rank.show = false;
            json.signin.rank.color = ConvertColorStringToRGBA(item.FunctSetting.SignInSetting.RoomRankColor);
            json.signin.rankroom = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.signin.rankroom.show = item.FunctSetting.SignInSetting.IsRoomRank;
            json.signin.rankroom.color = ConvertColorStringToRGBA(item.FunctSetting.SignInSetting.RoomRankColor);
            json.signin.ranklord = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.signin.ranklord.show = item.FunctSetting.SignInSetting.IsRankLord;
            json.signin.ranklord.color = ConvertColorStringToRGBA(item.FunctSetting.SignInSetting.RankLordColor);
            json.signin.vip = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.signin.vip.show = item.FunctSetting.SignInSetting.IsVip;
            json.signin.vip.color = ConvertColorStringToRGBA(item.FunctSetting.SignInSetting.VipColor);
            json.signin.time = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.signin.time.show = item.FunctSetting.SignInSetting.IsSignInTime;
            json.signin.time.color = ConvertColorStringToRGBA(item.FunctSetting.SignInSetting.SignInTimeColor);
            json.signin.signin_indi = new ObsJsonModel.ObsJsonConfig.ShowAndColor();
            json.signin.signin_indi.show = item.FunctSetting.SignInSetting.IsSignInIndividual;
            json.signin.signin_indi.color = ConvertColorStringToRGBA(item.FunctSetting.SignInSetting.SignInIndividualColor);
            // The sign-in format is the last value copied.
            json.signin.signin_format = item.FunctSetting.SignInSetting.SignInFormat;

            // The returned object is fully populated, apart from the style groups skipped when
            // StyleSetting is null and the color fields left unset on show-only entries. It is
            // meant to be passed to ConvertToJson for serialization.
            return json;
        }

        /// <summary>
        /// Converts a stored colour string into CSS-style rgba text. ColorUtils.Convert parses the
        /// input, so whatever it does on an unparsable or null string decides the result here.
        /// </summary>
        internal static string ConvertColorStringToRGBA(string colorString)
        {
            System.Windows.Media.Color cs = CalabashTools.ColorUtils.Convert(colorString);
            // Alpha is scaled from the 0–255 byte range to a fraction from 0 to 1, rounded to two
            // decimals. For example, A=128 gives 128/255 ≈ 0.50196, which rounds to 0.5; A=255
            // gives 1; A=0 gives 0.
            double a = Math.Round((double)cs.A * 1.0 / 255.0, 2);
            // The format string comes from Encrypt.TEXT applied to the rgba literal. With that
            // literal as the format, R=255, G=0, B=0 and A=128 produce "rgba(255,0,0,0.5)". The
            // red, green and blue values stay as 0–255 integers.
            string str = string.Format(CalabashTools.Encrypt.TEXT("rgba({0},{1},{2},{3})"), cs.R, cs.G, cs.B, a);
            return str;
        }

        /// <summary>
        /// Serializes any object to JSON and then rewrites the SPLIT_KEY sequence. It is used on
        /// the config built above, but it accepts any object.
        /// </summary>
        internal static string ConvertToJson(object obj)
        {
            // A null object returns null without calling the serializer. This lets a null result
            // from ConvertToObsJsonConfig pass through unchanged.
            if(obj == null)
            {
                return null;
            }
            // SerializeJson is instantiated with object as the type argument. The runtime type of
            // obj still decides which members the serializer sees, under whatever rules
            // CalabashTools applies.
            string jsonStr = CalabashTools.SerializeJson<object>.ConvertJson(obj);
            // Every occurrence of ObsJsonModel.SPLIT_KEY anywhere in the text is replaced with the
            // Encrypt.TEXT("-") value. That covers property names and string values alike, so a
            // colour, format or name value that contains the same sequence would be changed too.
            return jsonStr.Replace(ObsJsonModel.SPLIT_KEY, CalabashTools.Encrypt.TEXT("-"));
        }

        /// <summary>
        /// Looks up a template's display name from its config file on disk. An empty string stands
        /// for "no name" in every failure path handled here.
        /// </summary>
        internal static string GetTempleteNameById(string templeteId)
        {
            // A null or empty id returns an empty string straight away, so no path is built and no
            // file is read.
            if (string.IsNullOrEmpty(templeteId))
            {
                return "";
            }
            // The path is the template save directory, then a subfolder named by the id, then the
            // file name from Encrypt.TEXT of "config.json". Path.Combine joins them with the
            // platform separator; an id containing separators or a rooted path changes where the
            // lookup points.
            string path = Path.Combine(AppBLL.GetTempleteSavePath(), templeteId, CalabashTools.Encrypt.TEXT("config.json"));
            // The file content is read as text. The meaning of the false argument, and how a
            // missing or unreadable file is reported, are determined by FileIO.ReadFromFile.
            string json = CalabashTools.FileIO.ReadFromFile(path, false);
            // The JSON text is deserialized into TemplateLocalConfig. A null result is handled
            // just below, so a file that yields no object still ends in an empty name.
            TemplateLocalConfig templeteConfig = CalabashTools.SerializeJson<TemplateLocalConfig>.Instance(json);

            // Only a non-null config is used. Its name field is returned as stored, which may
            // itself be null or empty.
            if (templeteConfig != null)
            {
                return templeteConfig.name;
            }
            // Falls back to an empty string when deserialization gave no config object, matching
            // the empty-id case at the top of the method.
            return "";
        }
        #endregion
    }
}
