/*
 * Converts catalogue items between entity and DTO. The DTO direction picks a short display name,
 * falling back to the full name when no printable name is set. It also normalises the attached tax
 * code: a group tax's rate becomes the sum of its member rates, and an empty group list becomes
 * null. The entity direction writes ShortName back as PrintableName and does not copy
 * CurrentStock.
 */
using System;
using CalendarService.DTO;

namespace CalendarService.Converters
{
    static class ItemConverter
    {
        internal static ItemDTO convertToDetailDTO(Item sourceEntity)
        {
            ItemDTO itemDetailDTO = new ItemDTO();
            itemDetailDTO.Id = sourceEntity.Id;
            itemDetailDTO.Name = sourceEntity.Name;
            // Whitespace-only printable names count as missing, so "  " falls back to Name.
            if (!String.IsNullOrWhiteSpace(sourceEntity.PrintableName))
            {
                itemDetailDTO.ShortName = sourceEntity.PrintableName;
            }
            else
            {
                itemDetailDTO.ShortName = sourceEntity.Name;
            }
            itemDetailDTO.Description = sourceEntity.Description;
            itemDetailDTO.IsActive = sourceEntity.IsActive;
            itemDetailDTO.ItemType = sourceEntity.ItemType;
            itemDetailDTO.RateIncludesTax = sourceEntity.RateIncludesTax;
            itemDetailDTO.TaxCode = sourceEntity.TaxCode;
            if (itemDetailDTO.TaxCode != null && 
                itemDetailDTO.TaxCode.GroupTax != null && 
                itemDetailDTO.TaxCode.GroupTax.Count > 0)
            {
                // The group rate is reset before summing so a stored rate is not added on top;
                // members at 9 and 9 give 18.
                itemDetailDTO.TaxCode.TaxRate = 0;
                foreach (TaxCode taxCode in itemDetailDTO.TaxCode.GroupTax)
                {
                    itemDetailDTO.TaxCode.TaxRate += taxCode.TaxRate;
                }
            }
            else if (itemDetailDTO.TaxCode != null)
            {
                // A code whose group list is empty leaves with GroupTax null, so a non-null
                // GroupTax here always has at least one member.
                itemDetailDTO.TaxCode.GroupTax = null;
            }
            itemDetailDTO.UnitOfMeasure = sourceEntity.UnitOfMeasure;
            itemDetailDTO.Rate = sourceEntity.Rate;
            itemDetailDTO.TrackInventory = sourceEntity.TrackInventory;
            itemDetailDTO.CurrentStock = sourceEntity.CurrentStock;
            itemDetailDTO.DiscountCode = sourceEntity.DiscountCode;
            itemDetailDTO.BarCode = sourceEntity.BarCode;
            return itemDetailDTO;
        }

        /// <summary>
        /// An Id of -1 marks a new item, and the Id then stays at the entity's initial value;
        /// CurrentStock is not written through this path.
        /// </summary>
        internal static Item convert(ItemDTO sourceDto)
        {
            Item item = new Item();
            if (-1 != sourceDto.Id) item.Id = sourceDto.Id;
            item.Name = sourceDto.Name;
            item.PrintableName = sourceDto.ShortName;
            item.Description = sourceDto.Description;
            item.IsActive = sourceDto.IsActive;
            item.ItemType = sourceDto.ItemType;
            item.RateIncludesTax = sourceDto.RateIncludesTax;
            item.TaxCode = sourceDto.TaxCode;
            item.UnitOfMeasure = sourceDto.UnitOfMeasure;
            item.Rate = sourceDto.Rate;
            item.DiscountCode = sourceDto.DiscountCode;
            item.TrackInventory = sourceDto.TrackInventory;
            item.BarCode = sourceDto.BarCode;
            return item;
        }
    }
}
