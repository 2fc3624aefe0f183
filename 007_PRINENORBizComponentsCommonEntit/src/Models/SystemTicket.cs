/*
 * Carries a customer's authorization flag, shop, member and product limits, and module list;
 * serializable for the runtime's serializers.
 */
using System;

namespace PRINENOR.BizComponents.CommonEntities.Models
{
    [Serializable]
    public class SystemTicket
    {
        public string CustomerID { get; set; }

        public bool IsAuthorized { get; set; }

        public int MaxShopCount { get; set; }

        public int MaxMemberCount { get; set; }

        public int MaxProductCount { get; set; }

        public string SystemModules { get; set; }

    }
}
