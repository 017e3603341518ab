/*
 * Lists all typhoon effect records, newest effect date first.
 */
using System.Collections.Generic;
using ZHAPI.DATATABLE;

namespace ZHAPI.Typhoon
{
    /// <summary>
    /// 台风影响记录
    /// </summary>
    public class TyphoonEffective
    {
        public List<T_SWCM_TYPHOON_EFFECT> getAllTyphoonEffect()
        {
            return T_SWCM_TYPHOON_EFFECT.Tunnel.getList(null, "*", null, "EFFECTDATE DESC");
        }
    }
}
