using System.ComponentModel;
using log4net;

/// <summary>
/// Singleton list of dues. It does not derive from CacheBase, so there is no throttle, and every
/// Load fetches again.
/// </summary>
public sealed class DuesCache
{
    // running DuesDTO collection for the view
    // to maintain state between posts/pages refreshes.
    private ObservableBulkList<CalendarService.DTO.DuesDTO> _dues = new ObservableBulkList<CalendarService.DTO.DuesDTO>();

    private DuesCache()
    {
    }

    private static readonly ILog _logger = LogManager.GetLogger("Data.DuesInfo");

    private static DuesCache _inst = new DuesCache();

    public ObservableBulkList<CalendarService.DTO.DuesDTO> GetDues()
    {
        return _dues;
    }

    /// <summary>
    /// Replaces the list with oDTOs, which must not be null. One reset is sent after resuming.
    /// </summary>
    public void SetDues(CalendarService.DTO.DuesDTO[] oDTOs)
    {
        _logger.Info(Locale.En.AddRange);


        _dues.SuspendNotifications();
        _dues.Clear();
        foreach (var oDTO in oDTOs)
        {
            _dues.Add(oDTO);
        }
        _dues.ResumeNotifications();

        // Also an empty snapshot replaces the rows on screen.
        _dues.NotifyReset();
        _logger.Info(Locale.En.AddRange_Finish);
    }

    public static DuesCache GetInstance()
    {
        return _inst;
    }

    public void Load()
    {
        _logger.Info(Locale.En.SUB_UpdateDues);
        BackgroundWorker worker = new BackgroundWorker();
        worker.DoWork += new DoWorkEventHandler(worker_DoWork);
        worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
        worker.RunWorkerAsync();
        _logger.Info(Locale.En.SUB_UpdateDues_Finish);
    }

    /// <summary>
    /// The worker only fetches; the list is cleared and refilled in the completion handler.
    /// </summary>
    void worker_DoWork(object sender, DoWorkEventArgs e)
    {
        _logger.Info(Locale.En.SUB_WorkDo);
        e.Result = DuesService.GetDues();
        _logger.Info(Locale.En.SUB_WorkDo_Finish);
    }

    private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        if (e.Error != null)
        {
            _logger.Error(e.Error);
            return;
        }
        SetDues((CalendarService.DTO.DuesDTO[])e.Result);
    }
}
