namespace Calvanex.Core {
	public abstract class CalvanexMaterialsModule : CalvanexModule, IUpdatableModule {
		IModuleMaterialsContext _materialsContext;

		public CalvanexMaterialsModule(JALNOTIX.Core.IModuleContext context,
			JALNOTIX.Core.IModuleKernel kernel) : base(context, kernel) { }

		protected virtual IModuleMaterialsContext CreateMaterialsContext() {
			return new CalvanexModuleMaterialsContext(this);
		}

		public IModuleMaterialsContext Materials {
			get {
				if (_materialsContext == null)
					_materialsContext = CreateMaterialsContext();

				return _materialsContext;
			}
		}

		/// <summary>
		/// The module's materials with their updates taken from the given materials source.
		/// </summary>
		protected IModuleMaterialsContext GetCustomMaterialSourceContext(string materialsSourse) {
			return new CalvanexModuleMaterialsContext(this, materialsSourse);
		}

		/// <summary>
		/// A materials source other than null switches the updater to that folder's materials.
		/// </summary>
		public abstract IModuleUpdater GetUpdater(string materialsSourse = null);

		IModuleUpdater IUpdatableModule.GetUpdater() {
			return GetUpdater();
		}
	}
}
