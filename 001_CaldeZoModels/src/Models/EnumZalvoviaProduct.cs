namespace CaldeZo.Models
{
    /// <summary>
    /// Numbered from zero by position, so append new products rather than reorder.
    /// </summary>
    public enum EnumZalvoviaProduct
    {
        ZalvoviaProperty,
        ZalvoviaStorage,
        ZalvoviaVehicleHire,
        ZalvoviaRelations,
        ZalvoviaEquipmentHire,
        ZalvoviaHospitality,
        XeroCompanion,
        ZalvoviaProcurement
    }
}
