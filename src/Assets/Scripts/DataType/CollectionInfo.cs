/*
 * Records one collection entry with its id, a count that starts at 1, the best year and the best
 * reward.
 */
using UnityEngine;
namespace DataType
{
    [System.Serializable]
    public class CollectionInfo
    {
        public SInt id;          //收藏id
        public SInt count;       //数量
        public SInt bestYear;    //最好的一年
        public IVal bestReward;  //最高收益
        public CollectionInfo(int id, int bestYear, IVal bestReward)
        {
            this.id = new SInt(id);
            this.bestYear = new SInt(bestYear);
            // The reward is copied chunk by chunk into new SInt objects, so the caller's IVal
            // stays separate from this field.
            this.bestReward = new IVal(bestReward);
            this.count = new SInt(1);
        }
    }
}
