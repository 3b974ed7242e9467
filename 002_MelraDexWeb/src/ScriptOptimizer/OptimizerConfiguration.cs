namespace MelraDex.Web.ScriptOptimizer
{
	using System.Configuration;

	/// <summary>
	/// The Optimizer Configuration Class
	/// </summary>
	public class OptimizerConfiguration : ConfigurationSection
	{
		private const string EnableJSOptimizationKey = "enableJsOptimization";
		private const string EnableCssOptimizationKey = "enableCssOptimization";
		private const string EnableCachingKey = "enableCaching";
		private const string ControlScriptsKey = "controlScripts";
		/// <summary>
		/// Read once when the type is first used. It is null if the section is missing or of
		/// another type, and callers such as the stylesheet handler dereference it without a check.
		/// </summary>
		private static OptimizerConfiguration _settings = ConfigurationManager.GetSection("melraDex/scriptOptimizer") as OptimizerConfiguration;

		/// <summary>
		/// Gets the settings.
		/// </summary>
		/// <value>The settings.</value>
		public static OptimizerConfiguration Settings
		{
			get
			{
				return _settings;
			}
		}

		/// <summary>
		/// Gets the control scripts.
		/// </summary>
		/// <value>The control scripts.</value>
		[ConfigurationProperty(ControlScriptsKey, IsDefaultCollection = true)]
		public ControlScriptElementCollection ControlScripts
		{
			get
			{
				return (ControlScriptElementCollection)base[ControlScriptsKey];
			}

			set
			{
				base[ControlScriptsKey] = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [enable js optimization].
		/// </summary>
		/// <value><c>true</c> if [enable js optimization]; otherwise, <c>false</c>.</value>
		[ConfigurationProperty(EnableJSOptimizationKey, DefaultValue = true, IsRequired = false)]
		public bool EnableJSOptimization
		{
			get
			{
				return (bool)base[EnableJSOptimizationKey];
			}

			set
			{
				base[EnableJSOptimizationKey] = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [enable CSS optimization].
		/// </summary>
		/// <value><c>true</c> if [enable CSS optimization]; otherwise, <c>false</c>.</value>
		[ConfigurationProperty(EnableCssOptimizationKey, DefaultValue = true, IsRequired = false)]
		public bool EnableCssOptimization
		{
			get
			{
				return (bool)base[EnableCssOptimizationKey];
			}

			set
			{
				base[EnableCssOptimizationKey] = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [enable caching].
		/// </summary>
		/// <value><c>true</c> if [enable caching]; otherwise, <c>false</c>.</value>
		[ConfigurationProperty(EnableCachingKey, DefaultValue = false, IsRequired = false)]
		public bool EnableCaching
		{
			get
			{
				return (bool)base[EnableCachingKey];
			}

			set
			{
				base[EnableCachingKey] = value;
			}
		}
	}
}
