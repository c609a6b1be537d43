/*
 * A decimal score that can be added to, subtracted from, multiplied, divided or overwritten. Each
 * of these virtual operations also sets UpdateStamp to the current second from DateTimeBLL.
 * Assigning Value directly leaves UpdateStamp unchanged.
 */
using CalabashTools;
namespace Calabash.Business.Score.Model
{
    /// <summary>
    /// 支持累加、累减、修正的积分类
    /// </summary>
    public class ScoreImp
    {
        private decimal _score;

        public decimal Value
        {
            get
            {
                return this._score;
            }
            set
            {
                this._score = value;
            }
        }

        public int UpdateStamp { get; set; }

        #region 指定积分的修改
        // 累加积分
        public virtual void Add(decimal score)
        {
            // Decimal overflow throws OverflowException before the stamp is updated, so the stamp
            // then stays as it was.
            this._score += score;
            this.UpdateStamp = DateTimeBLL.CurrentSecondStamp();
        }

        // 累减积分
        public virtual void Subtract(decimal score)
        {
            this._score -= score;
            this.UpdateStamp = DateTimeBLL.CurrentSecondStamp();
        }

        // 乘以积分
        public virtual void Multiply(decimal score)
        {
            this._score *= score;
            this.UpdateStamp = DateTimeBLL.CurrentSecondStamp();
        }

        // 除积分
        public virtual void Divide(decimal score)
        {
            // Dividing by zero throws DivideByZeroException, and both the value and the stamp stay
            // unchanged.
            this._score /= score;
            this.UpdateStamp = DateTimeBLL.CurrentSecondStamp();
        }

        // 修改积分
        public virtual void Modify(decimal score)
        {
            this._score = score;
            this.UpdateStamp = DateTimeBLL.CurrentSecondStamp();    // 每次Modify 都将修改时间戳 
        }
        #endregion
    }
}
