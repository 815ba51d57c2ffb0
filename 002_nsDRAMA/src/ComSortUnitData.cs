public class ComSortUnitData : ComSortData
{
}
