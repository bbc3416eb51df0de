namespace RalmeNo.GCommon.Contract.Tree.Object
{
    public class SPTreeNodeDto
    {
    }
}
