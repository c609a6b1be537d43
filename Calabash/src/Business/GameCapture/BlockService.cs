/*
 * Keeps the overlay blocks in an IBlockRepository and pushes the whole repository through
 * IShareMemoryService.CommitData after each change. Every successful create, update, move and
 * delete, and every danmu batch, ends in a CommitData call. The flag is true after a create, a
 * delete, or an update that changes the font, and false otherwise. Each unit of a created or
 * updated block also gets an OnDanmuUpdate callback that commits again with false. The explicit
 * IBlockService members only forward to the private methods of the same name.
 */
using Calabash.Business.GameCapture;
using Calabash.Business.GameCapture.Domain;
using Calabash.Business.GameCapture.Repository;
using Calabash.Common;
using Calabash.Protocol.GameCapture.PluginDTO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calabash.Business.GameCapture
{
    [Inject]
    class BlockService : IBlockService
    {
        private IBlockRepository Repository { get; set; }

        private IShareMemoryService ShareMemoryService { get; set; }

        public BlockService(IBlockRepository Repository, IShareMemoryService ShareMemoryService)
        {
            this.Repository = Repository;
            this.ShareMemoryService = ShareMemoryService;
        }

        /// <summary>
        /// Returns null, with no commit, when the repository already has dto.bid; otherwise the
        /// confirmation carries the newly generated bid and the caller's dataCategory.
        /// </summary>
        private BlockConfirm CreatBlock(BlockSetting dto)
        {
            // A bid the caller sent that already exists creates nothing; otherwise a fresh Guid
            // replaces it.
            if (Repository.IsExist(dto.bid) == false)
            {
                // The caller's dto is changed in place, so the caller's object also holds the
                // generated bid.
                dto.bid = Guid.NewGuid().ToString();
                //限制最大行数
                ConvertService.CheckLine(dto);

                var domain = dto.ToDomain();
                Repository.Add(domain);
                //监听弹幕数量变化
                foreach (var unit in domain.UnitList)
                {
                    // The callback captures the repository itself, not a snapshot, so each time it
                    // fires it commits whatever blocks the repository holds at that moment.
                    unit.OnDanmuUpdate = () =>
                    {
                        ShareMemoryService.CommitData(Repository, false);
                    };
                }
                //强行传送一次数据，由于强制返回正式ID，OBS需要重新检查更新
                ShareMemoryService.CommitData(Repository, true);
                return new BlockConfirm
                {
                    bid = dto.bid, dataCategory = dto.dataCategory
                };
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the block from dto, replaces the stored one and returns the rebuilt block as a
        /// DTO; an unknown dto.bid changes nothing and returns null.
        /// </summary>
        private BlockSetting UpdateBlock(BlockSetting dto)
        {
            if (Repository.IsExist(dto.bid) == true)
            {
                //限制最大行数
                ConvertService.CheckLine(dto);

                bool needUpdate = false;
                var domain = dto.ToDomain();


                //监听弹幕数量变化
                foreach (var unit in domain.UnitList)
                {
                    unit.OnDanmuUpdate = () =>
                    {
                        ShareMemoryService.CommitData(Repository, false);
                    };
                }

                // The stored block is read before Repository.Update so that its font and danmu can
                // be compared with the new settings.
                var old = Repository.GetById(dto.bid);
                // Any difference in family, height, weight or width sets needUpdate and skips the
                // copy below, so the rebuilt units start with no danmu.
                if (old.Font.FontFamily != domain.Font.FontFamily
                    || old.Font.Height != domain.Font.Height
                    || old.Font.Weight != domain.Font.Weight
                    || old.Font.Width != domain.Font.Width)
                {
                    needUpdate = true;
                }
                else
                {
                    //保留老的弹幕
                    foreach (var item in domain.UnitList)
                    {
                        // Units are matched by Id: a new unit with no old counterpart starts
                        // empty, and old units missing from dto are dropped.
                        var oldUnit = old.UnitList.FirstOrDefault(x => x.Id == item.Id);
                        if (oldUnit != null)
                        {
                            int count = 0;
                            // With a cut-off rule the last old danmu is not carried over, so 5 old
                            // entries copy indexes 0 to 3; an empty list gives count -1 and the
                            // loop does not run.
                            if (oldUnit.CutOffRule != null)
                            {
                                count = oldUnit.DanmuList.Count - 1;
                            }
                            else
                            {
                                count = oldUnit.DanmuList.Count;
                            }
                            for (int i = 0; i < count; i++)
                            {
                                //新配置的单元格送弹幕，不检查弹幕行
                                item.AddDanmu(oldUnit.DanmuList[i]);
                            }
                        }
                    }
                }
                Repository.Update(domain);
                Console.WriteLine("needUpdate:" + needUpdate);
                ShareMemoryService.CommitData(Repository, needUpdate);

                return domain.ToDTO();

            }
            return null;
        }

        /// <summary>
        /// Entries whose block or unit cannot be found are skipped without error, and one
        /// CommitData with false follows the whole batch, even an empty one.
        /// </summary>
        private void SendDanmu(List<SendDanum> dto)
        {
            foreach (var send in dto)
            {
                var block = Repository.GetById(send.bid);
                if (block != null)
                {
                    var unit = block.GetUnit(send.unitId);
                    if (unit != null)
                    {
                        unit.AddDanmu(new Danmu(send.content, send.color.ColorToInt(-1)), send.unitLine);
                    }
                }
            }
            ShareMemoryService.CommitData(Repository, false);
        }

        /// <summary>
        /// An empty repository gives an empty list.
        /// </summary>
        private List<BlockSetting> QueryConfig()
        {
            List<BlockSetting> blockList = new List<BlockSetting>();
            var domains = Repository.GetAll();
            foreach (var block in domains)
            {
                blockList.Add(block.ToDTO());
            }
            return blockList;
        }

        private void DeleteBlock(string id)
        {
            // tryDelete returns true unconditionally, so the commit with true follows every call,
            // whatever Repository.Delete did.
            if (tryDelete(id))
            {
                ShareMemoryService.CommitData(Repository, true);
            }
        }

        private bool tryDelete(string id)
        {
            Repository.Delete(id);
            return true;
        }

        /// <summary>
        /// Keeps the size and moves the top-left corner to (x, y): Left 10, Top 20, Right 110,
        /// Bottom 70 moved to (200, 300) gives Right 300, Bottom 350. The fields are set on the
        /// object GetById returns, with no Repository.Update call, and unknown ids are ignored.
        /// </summary>
        private void ChangeBlockPosition(string id, int x, int y)
        {
            if (Repository.IsExist(id))
            {
                var domain = Repository.GetById(id);
                var width = domain.Location.Right - domain.Location.Left;
                var height = domain.Location.Bottom - domain.Location.Top;
                domain.Location.Left = x;
                domain.Location.Top = y;
                domain.Location.Right = x + width;
                domain.Location.Bottom = y + height;
                ShareMemoryService.CommitData(Repository, false);
            }
        }

        BlockConfirm IBlockService.CreatBlock(BlockSetting dto)
        {
            return CreatBlock(dto);
        }

        void IBlockService.DeleteBlock(string id)
        {
            DeleteBlock(id);
        }

        List<BlockSetting> IBlockService.QueryConfig()
        {
            return QueryConfig();
        }

        void IBlockService.SendDanmu(List<SendDanum> dto)
        {
            SendDanmu(dto);
        }

        BlockSetting IBlockService.UpdateBlock(BlockSetting dto)
        {
            return UpdateBlock(dto);
        }

        void IBlockService.ChangeBlockPosition(string id, int x, int y)
        {
            ChangeBlockPosition(id, x, y);
        }
    }
}
