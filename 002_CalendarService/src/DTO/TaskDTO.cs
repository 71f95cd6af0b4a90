/*
 * Defines the task and transaction transfer types: detail forms (TaskDetailDTO,
 * TransactionDetailDTO), lighter list forms (TaskDTO, TransactionDTO), and small reference types
 * for tasks and users. The list forms hold type, category, status and contact as strings, where
 * the detail forms use enums and reference objects. Only TaskDTO has logic: its PriorityShortName
 * and TaskType setters cut their input to one character, so null handling and the order of
 * assignments matter there.
 */
using System;
using System.Collections.Generic;

namespace CalendarService.DTO
{
    /// <summary>
    /// Minimal pointer to a task: id, title and type name as text.
    /// </summary>
    public class TaskRefDTO
    {
        public long Id { get; set; }
        public string Title { get; set; }
        public string TaskType { get; set; }
    }

    /// <summary>
    /// Full record of one transaction, keyed by a Guid rather than the long ids used by tasks and
    /// appointments, with its line items and payments nested inside.
    /// </summary>
    public class TransactionDetailDTO
    {
        public Guid Id { get; set; }
        public string Title { get; set; }
        public string Notes { get; set; }
        public long ReceiptNo { get; set; }
        public string ReferenceNo { get; set; }
        public TransactionType TransactionType { get; set; }
        public TransactionCategory TransactionCategory { get; set; }

        public long PreviousCategoryId { get; set; }

        public ContactRefDTO Contact { get; set; }
        public DateTime DueDate { get; set; }
        public double AdditionalTaxes { get; set; }
        public TaxCode AdditionalTaxCode { get; set; }
        public double SubTotal { get; set; }
        public double GrandTotal { get; set; }
        /// <summary>
        /// LineItems and PaymentDetails stay null until assigned; this class creates no lists.
        /// </summary>
        public List<LineItemDTO> LineItems { get; set; }
        public List<PaymentDetailDTO> PaymentDetails { get; set; }
        public bool IsActive { get; set; }
        public bool Completed { get; set; }
        public UserRefDTO CreatedBy { get; set; }
        public DateTime CreatedOn { get; set; }
        public UserRefDTO LastModifiedBy { get; set; }
        public DateTime LastModifiedOn { get; set; }
        public DateTime TransactionDate { get; set; }
        public double AdditionalCharges1 { get; set; }
        public double AdditionalCharges2 { get; set; }
        public double RoundOff { get; set; }

        public AdditionalChargesLabel AdditionalChargesLabel1 { get; set; }
        public AdditionalChargesLabel AdditionalChargesLabel2 { get; set; }
        public ContactRefDTO Agent { get; set; }
        public bool IsCommissionPercentage { get; set; }
        public double CommissionPercentage { get; set; }
        public double CommissionAmount { get; set; }
        public bool IsCommissionPaid { get; set; }
        public TaxCode InternalTaxCode { get; set; }
        public double InternalTaxRate { get; set; }
    }

    /// <summary>
    /// List-row form of a transaction, with type, category and contact flattened to strings.
    /// </summary>
    public class TransactionDTO
    {
        public Guid Id { get; set; }
        public string TransactionType { get; set; }
        public string TransactionCategory { get; set; }
        public double GrandTotal { get; set; }
        public bool Completed { get; set; }
        public bool IsBalanceSheetRelevant { get; set; }
        public DateTime TransactionDate { get; set; }
        public DateTime DueDateTime { get; set; }
        public bool IsActive { get; set; }
        public long ReceiptNo { get; set; }
        public string Contact { get; set; }
        public double DueAmount { get; set; }
        public string GoogleTxnId { get; set; }
    }

    /// <summary>
    /// Lightweight user reference embedded in other DTOs for creator, modifier and assignee fields.
    /// </summary>
    public class UserRefDTO
    {
        public long Id { get; set; }
        public string FullName { get; set; }
        public string EmailId { get; set; }
    }

    /// <summary>
    /// Full editable task record, with user references for who assigned, created, last modified and
    /// is assigned the task.
    /// </summary>
    public class TaskDetailDTO
    {
        public long Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public DateTime DueDateTime { get; set; }
        public TaskPriority Priority { get; set; }
        public UserRefDTO AssignedBy { get; set; }
        public TaskType TaskType { get; set; }
        public ContactRefDTO Contact { get; set; }
        public UserRefDTO LastModifiedBy { get; set; }
        public DateTime LastModifiedOn { get; set; }
        public bool IsActive { get; set; }
        public string Comments { get; set; }
        public UserRefDTO AssignedTo { get; set; }
        public TaskStatus Status { get; set; }
        public UserRefDTO CreatedBy { get; set; }

        public bool EmailContact { get; set; }
        public bool SmsContact { get; set; }
        /// <summary>
        /// Nullable, so an unfinished task can have no completion time.
        /// </summary>
        public DateTime? CompletedOn { get; set; }
        public string GoogleTaskId { get; set; }
    }

    /// <summary>
    /// Row form of a task for lists, with status and contact as strings and one-letter short names
    /// for priority and type.
    /// </summary>
    public class TaskDTO
    {
        public long Id { get; set; }
        public string Title { get; set; }
        public string Status { get; set; }
        public bool Completed { get; set; }
        public DateTime DueDateTime { get; set; }

        /// <summary>
        /// Backing field; it stays null until a non-blank value is set.
        /// </summary>
        private string priorityShortName;
        public string PriorityShortName
        {
            get
            {
                return priorityShortName;
            }
            // Null, empty or whitespace input is ignored and leaves the previous value in place
            // instead of clearing it.
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // Only the first character is kept: "High" is stored as "H". The blank check
                    // above guarantees at least one character for Substring(0, 1) to take.
                    priorityShortName = value.Substring(0, 1);
                }
            }
        }

        private string taskType;
        public string TaskType
        {
            get
            {
                return taskType;
            }
            // Unlike PriorityShortName, the full value is always stored, even when it is null or
            // blank.
            set
            {
                taskType = value;

                // TaskTypeShortName is refreshed only for non-blank input: setting "Call" and then
                // null leaves TaskType null while TaskTypeShortName stays "C".
                if (!string.IsNullOrWhiteSpace(taskType))
                {
                    TaskTypeShortName = taskType.Substring(0, 1);
                }
            }
        }

        /// <summary>
        /// Publicly settable, so a later direct assignment overrides what the TaskType setter
        /// derived; nothing keeps the two in step.
        /// </summary>
        public string TaskTypeShortName { get; set; }
        public string Contact { get; set; }
        public UserRefDTO AssignedTo { get; set; }
        public bool reminderPopUpDismissed { get; set; }
        public string GoogleTaskId { get; set; }
    }
}
