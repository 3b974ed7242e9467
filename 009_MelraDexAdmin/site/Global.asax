<%@ Application Language="C#" %>
<script runat="server">
    // The scheduled lead delivery: about once a minute, LeadScheduler delivers the leads of each site whose schedule
    // is due (its weekday, past its HH:mm time, not yet run today).
    private static System.Threading.Timer leadSchedulerTimer;

    // Application start: Core's StructureMap registrations (the Rapid repositories and services), then the lead
    // delivery timer.
    protected void Application_Start(object sender, EventArgs e)
    {
        MelraDex.Core.Services.Bootstrapper.BootstrapStructureMap();
        leadSchedulerTimer = new System.Threading.Timer(ScheduleLeads);
        leadSchedulerTimer.Change(TimeSpan.Zero, System.Threading.Timeout.InfiniteTimeSpan);
    }

    // One pass; a failure is logged, and the next pass starts a minute after this one ends.
    private static void ScheduleLeads(object state)
    {
        try
        {
            new MelraDex.Admin.Util.LeadScheduler().Schedule();
        }
        catch (Exception exception)
        {
            MelraDex.Core.Log.Error(exception, "Scheduled lead delivery failed.");
        }
        finally
        {
            leadSchedulerTimer.Change(TimeSpan.FromMinutes(1), System.Threading.Timeout.InfiniteTimeSpan);
        }
    }
</script>
