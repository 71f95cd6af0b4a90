namespace CalendarService.DTO {
    // Contians data treadted as items for day view
    public enum DayViewElementType { Appointment, Task }
}
