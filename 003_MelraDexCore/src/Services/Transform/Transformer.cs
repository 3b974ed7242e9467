/*
 * Converts rapid-task data between a flat RapidTaskDto, which keeps each kind of affected-record
 * count in its own integer property, and a RapidTaskInformation composite, which pairs a RapidTask
 * with a collection of typed count records. In both directions the task type picks which counts
 * move, and the two switch statements list the same counts for each type, so a task converted one
 * way and back keeps its positive counts. Zero and negative counts are dropped on the way in and
 * read back as 0, and null Created or Modified values come back as DateTime.MinValue. The list
 * methods apply the single-item conversions element by element.
 */
using System.Collections.Generic;
using System.Linq;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dto;
using MelraDex.Core.Data.Dto.RapidApi;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services.Transform
{
    /// <summary>
    /// Tranforms dto or entity objects. 
    /// </summary>
    public class Transformer
    {
        /// <summary>
        /// Adds the task count to collection of task count entities.
        /// </summary>
        /// <param name="countCollection">The count collection.</param>
        /// <param name="rapidTask">The rapid task.</param>
        /// <param name="countType">Type of the count.</param>
        /// <param name="count">The count.</param>
        private static void AddTaskCount(RapidTaskEffectedRecordCountCollection countCollection, RapidTask rapidTask, RapidTaskEffectedRecordCountType countType, int count)
        {
            // Only positive counts become records, so a zero or negative count leaves no entry and
            // GetTaskCount later reads it as 0. Each record copies the task's Id, Enabled flag and
            // timestamps, so the task must be fully populated before this is called.
            if (0 < count)
            {
                countCollection.Add(new RapidTaskEffectedRecordCount
                    {
                        RapidTaskId = rapidTask.Id,
                        RapidTaskEffectedRecordCountType = countType,
                        RecordCount = count,
                        Enabled = rapidTask.Enabled,
                        Created = rapidTask.Created,
                        Modified = rapidTask.Modified
                    });
            }
        }

        /// <summary>
        /// Gets the task count.
        /// </summary>
        /// <param name="rapidTaskInformation">The rapid task information.</param>
        /// <param name="countType">Type of the count.</param>
        private static int GetTaskCount(RapidTaskInformation rapidTaskInformation, RapidTaskEffectedRecordCountType countType)
        {
            // FirstOrDefault takes the first record of the requested type: with two ErrorCount
            // records holding 4 and 9, the result is 4. If no record of that type exists, the
            // result is 0. The count collection must not be null, because FirstOrDefault throws
            // ArgumentNullException on a null source.
            var recordCount = rapidTaskInformation.RapidTaskEffectedRecordCountCollection.FirstOrDefault(t => t.RapidTaskEffectedRecordCountType == countType);
            if (recordCount != null)
            {
                return recordCount.RecordCount;
            }

            return 0;
        }

        /// <summary>
        /// Transforms the dto to composite entity.
        /// </summary>
        /// <param name="rapidTaskDto">The rapid task dto.</param>
        public static RapidTaskInformation DtoToCompositeEntity(RapidTaskDto rapidTaskDto)
        {
            //Tranform properties
            var rapidTask = new RapidTask
                {
                    Id = rapidTaskDto.RapidTaskId,
                    RapidJobId = rapidTaskDto.RapidJobId,
                    TaskType = rapidTaskDto.TaskType,
                    Status = rapidTaskDto.Status,
                    StartTime = rapidTaskDto.StartTime,
                    EndTime = rapidTaskDto.EndTime,
                    Duration = rapidTaskDto.Duration,
                    ErrorMessage = rapidTaskDto.ErrorMessage,
                    IsError = rapidTaskDto.IsError,
                    ReportPath = rapidTaskDto.ReportPath,
                    Enabled = rapidTaskDto.Enabled,
                    Created = rapidTaskDto.Created ?? System.DateTime.MinValue,
                    Modified = rapidTaskDto.Modified ?? System.DateTime.MinValue
                };

            //Transform lists            
            var recordEffectCountList = new RapidTaskEffectedRecordCountCollection();
            // The task type decides which DTO counts become records; a type not listed here, or
            // all-zero counts, leaves the collection empty. For an Insert task with
            // InsertedRecords 120 and ErrorRecords 0, the collection holds one
            // InsertedProductCount record of 120.
            switch (rapidTask.TaskType)
            {
                // Insert, Update and Delete tasks each carry their own product count plus the
                // error count.
                case RapidTaskType.Insert:
                    AddTaskCount(recordEffectCountList, rapidTask, RapidTaskEffectedRecordCountType.InsertedProductCount, rapidTaskDto.InsertedRecords);
                    AddTaskCount(recordEffectCountList, rapidTask, RapidTaskEffectedRecordCountType.ErrorCount, rapidTaskDto.ErrorRecords);
                    break;
                case RapidTaskType.Update:
                    AddTaskCount(recordEffectCountList, rapidTask, RapidTaskEffectedRecordCountType.UpdatedProductCount, rapidTaskDto.UpdatedRecords);
                    AddTaskCount(recordEffectCountList, rapidTask, RapidTaskEffectedRecordCountType.ErrorCount, rapidTaskDto.ErrorRecords);
                    break;
                case RapidTaskType.Delete:
                    AddTaskCount(recordEffectCountList, rapidTask, RapidTaskEffectedRecordCountType.DeletedProductCount, rapidTaskDto.DeletedRecords);
                    AddTaskCount(recordEffectCountList, rapidTask, RapidTaskEffectedRecordCountType.ErrorCount, rapidTaskDto.ErrorRecords);
                    break;
                // Reporting and production-push report types for the same action share a branch
                // and carry only that action's count.
                case RapidTaskType.ReportingInsertReport:
                case RapidTaskType.ProductionPushInsertReport:
                    AddTaskCount(recordEffectCountList, rapidTask, RapidTaskEffectedRecordCountType.InsertedProductCount, rapidTaskDto.InsertedRecords);
                    break;
                case RapidTaskType.ReportingUpdateReport:
                case RapidTaskType.ProductionPushUpdateReport:
                    AddTaskCount(recordEffectCountList, rapidTask, RapidTaskEffectedRecordCountType.UpdatedProductCount, rapidTaskDto.UpdatedRecords);
                    break;
                case RapidTaskType.ReportingDeleteReport:
                case RapidTaskType.ProductionPushDeleteReport:
                    AddTaskCount(recordEffectCountList, rapidTask, RapidTaskEffectedRecordCountType.DeletedProductCount, rapidTaskDto.DeletedRecords);
                    break;
                case RapidTaskType.ReportingErrorReport:
                case RapidTaskType.ProductionPushErrorReport:
                    AddTaskCount(recordEffectCountList, rapidTask, RapidTaskEffectedRecordCountType.ErrorCount, rapidTaskDto.ErrorRecords);
                    break;
                // Each of these three report types carries one count whose record type has the
                // same name as the DTO property.
                case RapidTaskType.ReportingReEnabledReport:
                    AddTaskCount(recordEffectCountList, rapidTask, RapidTaskEffectedRecordCountType.ReEnabledProductCount, rapidTaskDto.ReEnabledProductCount);
                    break;
                case RapidTaskType.ReportingIgnoredInRapidReport:
                    AddTaskCount(recordEffectCountList, rapidTask, RapidTaskEffectedRecordCountType.IgnoredInRapidProductCount, rapidTaskDto.IgnoredInRapidProductCount);
                    break;
                case RapidTaskType.ReportingIgnoredSearchOptionReport:
                    AddTaskCount(recordEffectCountList, rapidTask, RapidTaskEffectedRecordCountType.IgnoredSearchOptionProductCount, rapidTaskDto.IgnoredSearchOptionProductCount);
                    break;
                // Reports carries all eight count types this class handles, including
                // UnchangedProductCount, which no other task type stores.
                case RapidTaskType.Reports:
                    AddTaskCount(recordEffectCountList, rapidTask, RapidTaskEffectedRecordCountType.InsertedProductCount, rapidTaskDto.InsertedRecords);
                    AddTaskCount(recordEffectCountList, rapidTask, RapidTaskEffectedRecordCountType.UpdatedProductCount, rapidTaskDto.UpdatedRecords);
                    AddTaskCount(recordEffectCountList, rapidTask, RapidTaskEffectedRecordCountType.DeletedProductCount, rapidTaskDto.DeletedRecords);
                    AddTaskCount(recordEffectCountList, rapidTask, RapidTaskEffectedRecordCountType.ErrorCount, rapidTaskDto.ErrorRecords);
                    AddTaskCount(recordEffectCountList, rapidTask, RapidTaskEffectedRecordCountType.ReEnabledProductCount, rapidTaskDto.ReEnabledProductCount);
                    AddTaskCount(recordEffectCountList, rapidTask, RapidTaskEffectedRecordCountType.IgnoredInRapidProductCount, rapidTaskDto.IgnoredInRapidProductCount);
                    AddTaskCount(recordEffectCountList, rapidTask, RapidTaskEffectedRecordCountType.UnchangedProductCount, rapidTaskDto.UnchangedProductCount);
                    AddTaskCount(recordEffectCountList, rapidTask, RapidTaskEffectedRecordCountType.IgnoredSearchOptionProductCount, rapidTaskDto.IgnoredSearchOptionProductCount);
                    break;
            }

            // The count records share the task's timestamps, so where the DTO had null Created or
            // Modified, both the task and its records hold DateTime.MinValue.
            return new RapidTaskInformation
                {
                    RapidTask = rapidTask,
                    RapidTaskEffectedRecordCountCollection = recordEffectCountList
                };
        }

        /// <summary>
        /// Transforms the composite entity to dto.
        /// </summary>
        /// <param name="rapidTaskInformation">The rapid task information.</param>
        public static RapidTaskDto CompositeEntityToDto(RapidTaskInformation rapidTaskInformation)
        {
            //Transform properties
            var rapidTaskDto = new RapidTaskDto
                {
                    RapidJobId = rapidTaskInformation.RapidTask.RapidJobId,
                    RapidTaskId = rapidTaskInformation.RapidTask.Id,
                    Status = rapidTaskInformation.RapidTask.Status,
                    TaskType = rapidTaskInformation.RapidTask.TaskType,
                    ReportPath = rapidTaskInformation.RapidTask.ReportPath,
                    StartTime = rapidTaskInformation.RapidTask.StartTime,
                    EndTime = rapidTaskInformation.RapidTask.EndTime,
                    IsError = rapidTaskInformation.RapidTask.IsError,
                    ErrorMessage = rapidTaskInformation.RapidTask.ErrorMessage,
                    Enabled = rapidTaskInformation.RapidTask.Enabled,
                    Created = rapidTaskInformation.RapidTask.Created,
                    Modified = rapidTaskInformation.RapidTask.Modified,
                    Duration = rapidTaskInformation.RapidTask.Duration
                };

            //Transform lists
            switch (rapidTaskDto.TaskType)
            {
                // This switch mirrors the one in DtoToCompositeEntity case by case, so a DTO
                // converted to a composite and back keeps the same counts for its task type;
                // counts not listed for the type are not set here.
                case RapidTaskType.Insert:
                    // An Insert composite with an InsertedProductCount record of 120 and no
                    // ErrorCount record yields InsertedRecords 120 and ErrorRecords 0.
                    rapidTaskDto.InsertedRecords = GetTaskCount(rapidTaskInformation, RapidTaskEffectedRecordCountType.InsertedProductCount);
                    rapidTaskDto.ErrorRecords = GetTaskCount(rapidTaskInformation, RapidTaskEffectedRecordCountType.ErrorCount);
                    break;
                case RapidTaskType.Update:
                    rapidTaskDto.UpdatedRecords = GetTaskCount(rapidTaskInformation, RapidTaskEffectedRecordCountType.UpdatedProductCount);
                    rapidTaskDto.ErrorRecords = GetTaskCount(rapidTaskInformation, RapidTaskEffectedRecordCountType.ErrorCount);
                    break;
                case RapidTaskType.Delete:
                    rapidTaskDto.DeletedRecords = GetTaskCount(rapidTaskInformation, RapidTaskEffectedRecordCountType.DeletedProductCount);
                    rapidTaskDto.ErrorRecords = GetTaskCount(rapidTaskInformation, RapidTaskEffectedRecordCountType.ErrorCount);
                    break;
                // Report types read only their own action's count; any other count records in the
                // collection are ignored.
                case RapidTaskType.ReportingInsertReport:
                case RapidTaskType.ProductionPushInsertReport:
                    rapidTaskDto.InsertedRecords = GetTaskCount(rapidTaskInformation, RapidTaskEffectedRecordCountType.InsertedProductCount);
                    break;
                case RapidTaskType.ReportingUpdateReport:
                case RapidTaskType.ProductionPushUpdateReport:
                    rapidTaskDto.UpdatedRecords = GetTaskCount(rapidTaskInformation, RapidTaskEffectedRecordCountType.UpdatedProductCount);
                    break;
                case RapidTaskType.ReportingDeleteReport:
                case RapidTaskType.ProductionPushDeleteReport:
                    rapidTaskDto.DeletedRecords = GetTaskCount(rapidTaskInformation, RapidTaskEffectedRecordCountType.DeletedProductCount);
                    break;
                case RapidTaskType.ReportingErrorReport:
                case RapidTaskType.ProductionPushErrorReport:
                    rapidTaskDto.ErrorRecords = GetTaskCount(rapidTaskInformation, RapidTaskEffectedRecordCountType.ErrorCount);
                    break;
                case RapidTaskType.ReportingReEnabledReport:
                    rapidTaskDto.ReEnabledProductCount = GetTaskCount(rapidTaskInformation, RapidTaskEffectedRecordCountType.ReEnabledProductCount);
                    break;
                case RapidTaskType.ReportingIgnoredInRapidReport:
                    rapidTaskDto.IgnoredInRapidProductCount = GetTaskCount(rapidTaskInformation, RapidTaskEffectedRecordCountType.IgnoredInRapidProductCount);
                    break;
                case RapidTaskType.ReportingIgnoredSearchOptionReport:
                    rapidTaskDto.IgnoredSearchOptionProductCount = GetTaskCount(rapidTaskInformation, RapidTaskEffectedRecordCountType.IgnoredSearchOptionProductCount);
                    break;
                // All eight counts are read, matching the Reports branch of DtoToCompositeEntity;
                // each lookup searches the collection separately, so the order of these
                // assignments does not matter.
                case RapidTaskType.Reports:
                    rapidTaskDto.UpdatedRecords = GetTaskCount(rapidTaskInformation, RapidTaskEffectedRecordCountType.UpdatedProductCount);
                    rapidTaskDto.InsertedRecords = GetTaskCount(rapidTaskInformation, RapidTaskEffectedRecordCountType.InsertedProductCount);
                    rapidTaskDto.DeletedRecords = GetTaskCount(rapidTaskInformation, RapidTaskEffectedRecordCountType.DeletedProductCount);
                    rapidTaskDto.ErrorRecords = GetTaskCount(rapidTaskInformation, RapidTaskEffectedRecordCountType.ErrorCount);
                    rapidTaskDto.ReEnabledProductCount = GetTaskCount(rapidTaskInformation, RapidTaskEffectedRecordCountType.ReEnabledProductCount);
                    rapidTaskDto.UnchangedProductCount = GetTaskCount(rapidTaskInformation, RapidTaskEffectedRecordCountType.UnchangedProductCount);
                    rapidTaskDto.IgnoredInRapidProductCount = GetTaskCount(rapidTaskInformation, RapidTaskEffectedRecordCountType.IgnoredInRapidProductCount);
                    rapidTaskDto.IgnoredSearchOptionProductCount = GetTaskCount(rapidTaskInformation, RapidTaskEffectedRecordCountType.IgnoredSearchOptionProductCount);
                    break;
            }

            return rapidTaskDto;
        }

        /// <summary>
        /// Transforms list of dto objects to list of composite entity objects.
        /// </summary>
        /// <param name="rapidTaskDtoList">The rapid task dto list.</param>
        public static RapidTaskInformationCollection DtoListToCompositeEntityList(List<RapidTaskDto> rapidTaskDtoList)
        {
            var rapidTaskInformationList = new RapidTaskInformationCollection();
            // Each DTO is converted in list order, so the i-th composite comes from the i-th DTO;
            // an empty list gives an empty collection.
            rapidTaskInformationList.AddRange(rapidTaskDtoList.Select(t => DtoToCompositeEntity(t)).ToList());
            return rapidTaskInformationList;
        }

        /// <summary>
        /// Transforms list of compsite entity objects to list of dto objects.
        /// </summary>
        /// <param name="rapidTaskInformationList">The rapid task information list.</param>
        public static List<RapidTaskDto> CompositeEntityListToDtoList(RapidTaskInformationCollection rapidTaskInformationList)
        {
            // Reverse of DtoListToCompositeEntityList, keeping element order; an empty collection
            // yields an empty list.
            return rapidTaskInformationList.Select(t => CompositeEntityToDto(t)).ToList();
        }
    }
}
