/*
 * Plain holder of query filters: nested coordinate regions, region types, years, months and level
 * strings.
 */
namespace Typhoon.backService
{
    internal struct TyQuryCondition
    {
        public double[][][][] region;
        public int[] regionType;
        public int[] years;
        public int[] months;
        public string[] level;
    }
}
