/*
 * Presents a ProductMultimediaItem and its ProductMultimediaItemSettingCollection as one editable
 * entry. Type, title, thumbnail, sort order and enabled state read and write the item directly.
 * MediaItemName, LinkType and TargetLink live in the settings collection as name/value pairs found
 * by Name. Reads of these return a default when no matching setting exists. Writes change the
 * first match or append a new enabled setting. Which setting MediaItemName and LinkType use
 * depends on the current MultimediaType, so the type has to be set before those values.
 */
namespace MelraDex.Core.Data.Entities
{
    using System;
    using System.Globalization;
    using System.Linq;
    using MelraDex.Core.Data.Collections;

    /// <summary>
    /// Represents the multimedia entry.
    /// </summary>
    [Serializable]
    public class MultimediaEntry
    {
        /// <summary>
        /// Gets and sets the multimedia item.
        /// </summary>
        public ProductMultimediaItem MultimediaItem { get; private set; }

        /// <summary>
        /// Gets and sets the multimedia item type.
        /// </summary>
        public MultimediaType MultimediaType
        {
            // Other properties branch on this value each time they run, so changing the type later
            // changes which setting MediaItemName and LinkType read and write.
            get
            {
                return this.MultimediaItem.MultimediaType;
            }
            set
            {
                this.MultimediaItem.MultimediaType = value;
            }
        }

        /// <summary>
        /// Gets and sets the title.
        /// </summary>
        public string Title
        {
            get
            {
                return this.MultimediaItem.Title;
            }
            set
            {
                this.MultimediaItem.Title = value;
            }
        }

        /// <summary>
        /// Gets and sets the multimedia item name.
        /// </summary>
        public string MediaItemName
        {
            get
            {
                string mediaItemName = string.Empty;
                // Images keep their name in the ImageLocation setting and videos in BritecoveId;
                // any other type, or a missing setting, yields string.Empty.
                if(this.MultimediaType == MultimediaType.Image)
                {
                    if(this.MultimediaItemSettings.Any(p => p.Name == "ImageLocation"))
                    {
                        // Any followed by FirstOrDefault scans the collection twice, and when
                        // several settings share the name the first one wins.
                        mediaItemName = this.MultimediaItemSettings.FirstOrDefault(p => p.Name == "ImageLocation").Value;
                    }
                }
                else if(this.MultimediaType == MultimediaType.Video)
                {
                    if(this.MultimediaItemSettings.Any(p => p.Name == "BritecoveId"))
                    {
                        mediaItemName = this.MultimediaItemSettings.FirstOrDefault(p => p.Name == "BritecoveId").Value;
                    }
                }

                return mediaItemName;
            }
            set
            {
                // Unless MultimediaType is already Image or Video, the assigned value is not
                // stored anywhere and a later read returns string.Empty.
                if(this.MultimediaType == MultimediaType.Image)
                {
                    if(this.MultimediaItemSettings.Any(p => p.Name == "ImageLocation"))
                    {
                        this.MultimediaItemSettings.FirstOrDefault(p => p.Name == "ImageLocation").Value = value;
                    }
                    else
                    {
                        // A setting added here starts enabled, while an existing setting keeps its
                        // own Enabled value and only its Value is replaced.
                        var mediaItemSetting = new ProductMultimediaItemSetting
                            {
                                Name = "ImageLocation",
                                Value = value,
                                Enabled = true
                            };
                        this.MultimediaItemSettings.Add(mediaItemSetting);
                    }
                }
                else if(this.MultimediaType == MultimediaType.Video)
                {
                    if(this.MultimediaItemSettings.Any(p => p.Name == "BritecoveId"))
                    {
                        this.MultimediaItemSettings.FirstOrDefault(p => p.Name == "BritecoveId").Value = value;
                    }
                    else
                    {
                        var mediaItemSetting = new ProductMultimediaItemSetting
                        {
                            Name = "BritecoveId",
                            Value = value,
                            Enabled = true
                        };
                        this.MultimediaItemSettings.Add(mediaItemSetting);
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets the thumbnail image link.
        /// </summary>
        public string ThumbnailImageLink
        {
            get
            {
                return this.MultimediaItem.ThumbnailImageSource;
            }
            set
            {
                this.MultimediaItem.ThumbnailImageSource = value;
            }
        }

        /// <summary>
        /// Gets and sets the external link type.
        /// </summary>
        public LinkType LinkType
        {
            get
            {
                // Only Image entries read ExternalLinkType; other types, a missing setting or an
                // empty value all give LinkType.None.
                LinkType linkType = LinkType.None;
                if(this.MultimediaType == MultimediaType.Image)
                {
                    if(this.MultimediaItemSettings.Any(p => p.Name == "ExternalLinkType"))
                    {
                        string linkTypeValue = this.MultimediaItemSettings.FirstOrDefault(p => p.Name == "ExternalLinkType").Value;
                        if(!string.IsNullOrEmpty(linkTypeValue))
                        {
                            // Enum.Parse accepts either a member name or an integer string. The
                            // setter below stores the integer, so "2" parses back to (LinkType)2.
                            // Text that is neither form makes Enum.Parse throw ArgumentException.
                            linkType = (LinkType)Enum.Parse(typeof(LinkType), linkTypeValue);
                        }
                    }
                }
                return linkType;
            }
            set
            {
                // For any type other than Image the assigned link type is dropped, matching the
                // getter, which ignores the setting for those types.
                if(this.MultimediaType == MultimediaType.Image)
                {
                    if(this.MultimediaItemSettings.Any(p => p.Name == "ExternalLinkType"))
                    {
                        // Writing the integer with the invariant culture keeps the stored text
                        // culture-independent and readable by Enum.Parse; a member whose value is
                        // 3 is stored as "3".
                        this.MultimediaItemSettings.FirstOrDefault(p => p.Name == "ExternalLinkType").Value = ((int)value).ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        var mediaItemSetting = new ProductMultimediaItemSetting
                            {
                                Name = "ExternalLinkType",
                                Value = ((int)value).ToString(CultureInfo.InvariantCulture),
                                Enabled = true
                            };
                        this.MultimediaItemSettings.Add(mediaItemSetting);
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets the target link.
        /// </summary>
        public string TargetLink
        {
            get
            {
                string targetLink = string.Empty;
                // Unlike MediaItemName and LinkType, this setting is not tied to MultimediaType,
                // so every entry type can hold an ExternalLink.
                if(this.MultimediaItemSettings.Any(p => p.Name == "ExternalLink"))
                {
                    targetLink = this.MultimediaItemSettings.FirstOrDefault(p => p.Name == "ExternalLink").Value;
                }
                return targetLink;
            }
            set
            {
                if(this.MultimediaItemSettings.Any(p => p.Name == "ExternalLink"))
                {
                    this.MultimediaItemSettings.FirstOrDefault(p => p.Name == "ExternalLink").Value = value;
                }
                else
                {
                    // The first write with no ExternalLink setting present appends one, already
                    // enabled; later writes only update its Value.
                    var mediaItemSetting = new ProductMultimediaItemSetting
                        {
                            Name = "ExternalLink",
                            Value = value,
                            Enabled = true
                        };
                    this.MultimediaItemSettings.Add(mediaItemSetting);
                }
            }
        }

        /// <summary>
        /// Gets and sets the sort order.
        /// </summary>
        public int SortOrder
        {
            get
            {
                return this.MultimediaItem.SortOrder;
            }
            set
            {
                this.MultimediaItem.SortOrder = value;
            }
        }


        /// <summary>
        /// Gets and sets the active flag.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.MultimediaItem.Enabled;
            }
            set
            {
                this.MultimediaItem.Enabled = value;
            }
        }

        /// <summary>
        /// Gets and sets the multimedia item settings.
        /// </summary>
        internal ProductMultimediaItemSettingCollection MultimediaItemSettings { get; set; }

        /// <summary>
        /// Initializes a new instance of the MultimediaEntry class.
        /// </summary>
        public MultimediaEntry()
        {
            // Starting with a new item and an empty collection lets the properties run on a fresh
            // entry without further setup. MediaItemName, TargetLink and LinkType then return
            // string.Empty, string.Empty and LinkType.None until values are assigned.
            this.MultimediaItem = new ProductMultimediaItem();
            this.MultimediaItemSettings = new ProductMultimediaItemSettingCollection();
        }

        /// <summary>
        /// Initializes a new instance of the MultimediaEntry class.
        /// </summary>
        /// <param name="multimediaItem">The multimedia item.</param>
        /// <param name="settings">The settings for the multimedia item.</param>
        public MultimediaEntry(ProductMultimediaItem multimediaItem, ProductMultimediaItemSettingCollection settings)
        {
            // Both arguments are stored as given with no null check, and every property reaches
            // through them on each access.
            this.MultimediaItem = multimediaItem;
            this.MultimediaItemSettings = settings;
        }
    }
}
