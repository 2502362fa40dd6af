/*
 * License provider for a component. At run time it needs an instance that reports its owner
 * assembly. It then reads the license key saved for that assembly and compares it with a fixed
 * expected string. Each failure sets reason 27, 28 or 30, and that reason is combined with a
 * tracer status code and reported. A LicenseException follows when exceptions are allowed. At
 * design time it builds a key whose suffix depends on the status, reports the status, and saves
 * the key so the runtime check can find it.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Reflection;

namespace FendaLin.Basic.Internal
{
	internal class FendaLinLicense : License
	{
		string key;

		public FendaLinLicense(string key)
		{

			this.key = key;

		}

		public override string LicenseKey
		{
			get
			{

				return this.key;

			}

		}

		public override void Dispose()
		{

		}

		public static bool AreKeysEqual(string key, string originalkey)
		{
			return key == originalkey;
		}

		/// <summary>
		/// Returns the code the tracer gives for argument 1 and an empty Guid. The tracer is
		/// disposed afterwards.
		/// </summary>
		public static uint GetLicenseStatus()
		{
			Util.PreferArm64();
			using (BasicTracer helper = new BasicTracer(null))

				return helper.GetStatusCode(1, System.Guid.Empty);
		}

	}
	internal class FendaLinLicenseProvider : LicenseProvider
	{
		public FendaLinLicenseProvider() { }

		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			uint reason = 0;

			License lic = null;

			switch (context.UsageMode)
			{
				case LicenseUsageMode.Runtime:
					// An instance that is null or does not implement IOwnerAssemblyProvider leaves
					// agent null, which gives reason 27.
					object o = instance as IOwnerAssemblyProvider;

					Assembly agent = o != null ? ((IOwnerAssemblyProvider)o).GetOwnerAssembly() : null;
					if (agent == null)
					{

						reason = 27;

					}
					else
					{

						string key = context.GetSavedLicenseKey(type, agent);
						if (key == null)
						{

							reason = 28;

						}
						else
						{

							// A null saved key gives reason 28. A key that differs from the
							// expected string gives reason 30.
							if (FendaLinLicense.AreKeysEqual(key, "FendaLin Basic - Copyright Bluefin Software Ltd."))
								lic = new FendaLinLicense("FendaLin Basic - Copyright Bluefin Software Ltd.");
							else
							{

								reason = 30;

							}
						}
					}
					if (reason != 0)
					{

						// The status is masked with a constant and the reason is ORed in before
						// both go to HandleOwnerResult.
						uint helper = FendaLinLicense.GetLicenseStatus();

						using (BasicTracer helpe = new BasicTracer(null))

							helpe.HandleOwnerResult(System.IntPtr.Zero, helper & 4294967264u | reason);

					}

					break;

				case LicenseUsageMode.Designtime:

					string text = "FendaLin Basic - Copyright Bluefin Software Ltd.";
					uint ret = FendaLinLicense.GetLicenseStatus();
					// A status below 2147483648 marks the saved key as design-only.
					if (ret < 2147483648u)

						text += " (Design Only)";

					lic = new FendaLinLicense(text);

					using (BasicTracer helper = new BasicTracer(null))

						helper.HandleOwnerResult(System.IntPtr.Zero, ret);

					// Saving the key here is what lets a later run-time GetSavedLicenseKey find
					// it.
					context.SetSavedLicenseKey(type, lic.LicenseKey);

					break;
			}

			// Design time always sets lic, so this branch only triggers after a failed run-time
			// check. When allowExceptions is false, null is returned instead of throwing.
			if (lic == null && allowExceptions != false)
			{
				string reasonString = null;

				switch (reason)
				{
					case 27: reasonString = "license owner assembly is null"; break;
					case 28: reasonString = "license key is null"; break;
					case 30: reasonString = "license is stale, rebuild solution"; break;
				}
				throw new LicenseException(type, instance, "This control has not been properly licensed. Please contact Bluefin Software Ltd. at sales@vendor.example to purchase your copy of FendaLin Basic. (Error=" + reason + ", " + reasonString + ")", null);
			}
			return lic;
		}

	}
}
