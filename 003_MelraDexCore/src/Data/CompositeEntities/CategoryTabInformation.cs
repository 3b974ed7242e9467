/*
 * Gathers the data for editing one category: the Category and its ancestor ids, URL and fixed URL
 * data, metadata, parameters, search groups, specifications, search aspects, completeness factors,
 * guided browses and content associations, with separate lists for new and deleted associations.
 * Most collections are created with the object and exposed read-only, so they start empty and are
 * filled in place. FixedGuidedBrowseCollection and ProductDirectoryMapping have no initializer and
 * do have setters, so they stay null until something assigns them.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.Entities;
using System.Collections.Generic;


namespace MelraDex.Core.Data.CompositeEntities
{
    public class CategoryTabInformation
    {
        private CategoryParameterCollection _parameterList = new CategoryParameterCollection();
        private CategorySearchGroupInformationCollection _categorySearchGroupList = new CategorySearchGroupInformationCollection();
        private SpecificationInformationCollection _specificationList = new SpecificationInformationCollection();
        /// <summary>
        /// Backs NewAssociations and is a separate list from both DeletedAssociations and the full
        /// Associations list, so the three can hold different items.
        /// </summary>
        private ContentToContentCollection _newContentAssociationList = new ContentToContentCollection();
        private ContentToContentCollection _deletedContentAssociationList = new ContentToContentCollection();
        private CategorySearchAspectInformationCollection _categorySearchAspects = new CategorySearchAspectInformationCollection();
        private ProductCompletenessFactorCollection _completenessFactors = new ProductCompletenessFactorCollection();
        private GuidedBrowseInformationCollection _guidedBrowseList = new GuidedBrowseInformationCollection();
        private FixedGuidedBrowseInformationCollection _fixedGuidedBrowseList = new FixedGuidedBrowseInformationCollection();
        private ContentMetadataPageCollection _metadataList = new ContentMetadataPageCollection();
        private ContentToContentCollection _contentAssociations = new ContentToContentCollection();
        /// <summary>
        /// Has no initializer, so FixedGuidedBrowseCollection returns null until something assigns
        /// it.
        /// </summary>
        private FixedGuidedBrowseCollection _fixedGuidedBrowseCollection;
        private CategorySearchOptionCollection _categorySearchOptions = new CategorySearchOptionCollection();
        /// <summary>
        /// Maps an int key to a list of directory settings; like the field above, it starts null
        /// and is set only through ProductDirectoryMapping.
        /// </summary>
        private Dictionary<int, List<FixedGuidedBrowseProductDirectorySetting>> _productDirectoryMapping;

        /// <summary>
        /// The three ancestor ids are plain ints, so each reads zero until it is set.
        /// </summary>
        public int TrunkCategoryId { get; set; }
        public int GrandparentCategoryId { get; set; }
        public int ParentCategoryId { get; set; }
        public Category Category { get; set; }
        /// <summary>
        /// Backed by _metadataList, which is a separate object from the single Metadata entry
        /// below.
        /// </summary>
        public ContentMetadataPageCollection ContentMetadataPageCollection
        {
            get { return _metadataList; }
        }
        public CategoryBranch CategoryBranch { get; set; }
        public FixedUrl FixedUrl { get; set; }
        public FixedUrlInformation FixedUrlInformation { get; set; }
        public ContentMetadata Metadata { get; set; }
        /// <summary>
        /// Cloned and SearchContentModified are plain flags with no logic here, and both default to
        /// false.
        /// </summary>
        public bool Cloned { get; set; }
        public bool SearchContentModified { get; set; }
        public CategoryParameterCollection Parameters
        {
            get { return _parameterList; }
        }
        public CategorySearchGroupInformationCollection SearchGroups
        {
            get { return _categorySearchGroupList; }
        }
        public SpecificationInformationCollection Specifications
        {
            get { return _specificationList; }
        }
        /// <summary>
        /// The full association list, kept apart from NewAssociations and DeletedAssociations, so
        /// adding to one does not change the others.
        /// </summary>
        public ContentToContentCollection Associations
        {
            get { return _contentAssociations; }
        }
        public CategorySearchAspectInformationCollection SearchAspects
        {
            get { return _categorySearchAspects; }
        }
        public ProductCompletenessFactorCollection CompletenessFactors
        {
            get { return _completenessFactors; }
        }
        public ContentToContentCollection NewAssociations
        {
            get { return _newContentAssociationList; }
        }
        public ContentToContentCollection DeletedAssociations
        {
            get { return _deletedContentAssociationList; }
        }
        public GuidedBrowseInformationCollection GuidedBrowses
        {
            get { return _guidedBrowseList; }
        }
        public FixedGuidedBrowseInformationCollection FixedGuidedBrowses
        {
            get { return _fixedGuidedBrowseList; }
        }
        public Url CategoryUrl { get; set; }
        /// <summary>
        /// Unlike most collections here, this one can be replaced, or cleared to null, through its
        /// setter.
        /// </summary>
        public FixedGuidedBrowseCollection FixedGuidedBrowseCollection
        {
            get
            {
                return _fixedGuidedBrowseCollection;
            }
            set
            {
                _fixedGuidedBrowseCollection = value;
            }
        }
        public Dictionary<int, List<FixedGuidedBrowseProductDirectorySetting>> ProductDirectoryMapping
        {
            get
            {
                return _productDirectoryMapping;
            }
            set
            {
                _productDirectoryMapping = value;
            }
        }
        /// <summary>
        /// Read-only like most collections here, and created empty with the object.
        /// </summary>
        public CategorySearchOptionCollection CategorySearchOptions
        {
            get { return _categorySearchOptions; }
        }
        
    }
}
