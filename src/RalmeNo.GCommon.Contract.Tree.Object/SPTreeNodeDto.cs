/*
 * Tree node data object carrying only a farm id string.
 */
namespace RalmeNo.GCommon.Contract.Tree.Object
{
    public class SPTreeNodeDto
    {
        public string FarmId { get; set; }
    }
}
