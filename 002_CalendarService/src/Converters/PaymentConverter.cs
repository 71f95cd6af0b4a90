/*
 * Copies payment lines between entity and DTO, turning PaymentDate's stored tick count into a
 * DateTime and back. Both directions copy the Id unchanged with no new-record marker, and neither
 * checks for null input.
 */
using System;
using CalendarService.DTO;

namespace CalendarService.Converters
{
    static class PaymentConverter
    {
        internal static PaymentDetailDTO convert(PaymentDetail sourceEntity)
        {
            PaymentDetailDTO paymentDetailDTO = new PaymentDetailDTO();
            paymentDetailDTO.Id = sourceEntity.Id;
            paymentDetailDTO.Line_Number = sourceEntity.Line_Number;
            paymentDetailDTO.PaymentMethod = sourceEntity.PaymentMethod;
            paymentDetailDTO.ReferenceNo = sourceEntity.ReferenceNo;
            paymentDetailDTO.Amount = sourceEntity.Amount;
            // Ticks of 0 come back as DateTime.MinValue.
            paymentDetailDTO.PaymentDate = new DateTime(sourceEntity.PaymentDate);
            return paymentDetailDTO;
        }

        internal static PaymentDetail convert(PaymentDetailDTO sourceDto)
        {
            PaymentDetail paymentDetail = new PaymentDetail();
            paymentDetail.Id = sourceDto.Id;
            paymentDetail.Line_Number = sourceDto.Line_Number;
            paymentDetail.PaymentMethod = sourceDto.PaymentMethod;
            paymentDetail.ReferenceNo = sourceDto.ReferenceNo;
            paymentDetail.Amount = sourceDto.Amount;
            // Ticks keep the full 100-nanosecond precision, so a payment date survives the round
            // trip unchanged.
            paymentDetail.PaymentDate = sourceDto.PaymentDate.Ticks;
            return paymentDetail;
        }
    }
}
