/*
 * Runs each stored lead deployment schedule at most once per day. A schedule runs on its weekday
 * once its "HH:mm" time has passed, and its LastEndTime is then saved to block repeats that day.
 */
using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;

namespace MelraDex.Admin.Util
{
	public class LeadScheduler
	{
		private LeadDeployScheduleCollection _schedules;
		private LeadService _leadService;

		public LeadScheduler()
		{
			_leadService = ServiceFactory.CreateService<LeadService>();
			_schedules = _leadService.GetLeadDeploySchedules();
		}

		public void Schedule()
		{
			foreach (LeadDeploySchedule schedule in _schedules)
			{
				if (schedule.Weekday == DateTime.Now.DayOfWeek)
				{										
					// The time is parsed with the current culture and compared with the local time
					// of day. A schedule set for 09:30 fires on any call from 09:30 onward on that
					// weekday.
					if (DateTime.ParseExact(schedule.Time, "HH:mm", null).TimeOfDay <= DateTime.Now.TimeOfDay)
					{
						if (!schedule.LastEndTime.HasValue)
						{
							DeployLeads(schedule);
						}
						else if (schedule.LastEndTime.Value.Date < DateTime.Now.Date)
						{
							DeployLeads(schedule);
						}
					}
				}
			}
		}

		private void DeployLeads(LeadDeploySchedule schedule)
		{
			LeadDeploymentManager manager = new LeadDeploymentManager(schedule.SiteId);
			manager.Deploy();
			// LastEndTime is set after Deploy returns. A failed vendor mail inside Deploy still
			// counts as the day's run.
			schedule.LastEndTime = DateTime.Now;
			_leadService.SaveLeadSchedule(schedule);
		}
	}
}
