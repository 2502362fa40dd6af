/*
 * Checks that the catalog returns fixed descriptors for properties, methods and events, looked up
 * by their codes. The property tests pin each property's get and set message numbers and its type
 * kind, plus the markers for color, rect part and style. The method tests pin result types, the
 * trace constant and parameter names. The event test runs over every event code and checks that
 * argument names and modes have the same length.
 */
using FendaLin.Basic.Internal;
using Xunit;

namespace FendaLin.Basic.Tests
{
    public class ObjectModelCatalogTests
    {
        [Fact]
        public void MessageProperty_HasItsGetAndSetMessages()
        {
            // The string Code property has both a get and a set message, and it carries no color,
            // rect-part or style marker, so the None values and a zero Style are the defaults.
            PropertySpec code = ObjectModelCatalog.GetPropertyDefinition(PropCode.Code);

            Assert.Equal(PropCode.Code, code.Code);
            Assert.Equal(TypeCode.String, code.Kind);
            Assert.Equal(1281, code.GetMessage);
            Assert.Equal(1298, code.SetMessage);
            Assert.Equal(ColorPropertyCode.None, code.Color);
            Assert.Equal(RectPartCode.None, code.RectPartValue);
            Assert.Equal(0, code.Style);
        }

        [Fact]
        public void ReadOnlyAndLocalProperties_HaveNoSetMessage()
        {
            PropertySpec errorText = ObjectModelCatalog.GetPropertyDefinition(PropCode.ErrorText);
            Assert.Equal(1285, errorText.GetMessage);
            // A SetMessage of 0 means there is no set message, so ErrorText can only be read
            // through its message.
            Assert.Equal(0, errorText.SetMessage);

            PropertySpec error = ObjectModelCatalog.GetPropertyDefinition(PropCode.Error);
            // Error is typed Object and has no message in either direction, so both numbers stay
            // 0.
            Assert.Equal(TypeCode.Object, error.Kind);
            Assert.Equal(0, error.GetMessage);
            Assert.Equal(0, error.SetMessage);
        }

        [Fact]
        public void ColorStyleAndRectProperties_AreMarkedByKind()
        {
            PropertySpec back = ObjectModelCatalog.GetPropertyDefinition(PropCode.BackColor);
            Assert.Equal(ColorPropertyCode.BackColor, back.Color);
            Assert.Equal(TypeCode.Int32, back.Kind);

            PropertySpec enabled = ObjectModelCatalog.GetPropertyDefinition(PropCode.Enabled);
            // Enabled is described by a nonzero Style value with Invert set, rather than by
            // messages or a color.
            Assert.Equal(134217728, enabled.Style);
            Assert.True(enabled.Invert);
            Assert.Equal(TypeCode.Boolean, enabled.Kind);

            PropertySpec width = ObjectModelCatalog.GetPropertyDefinition(PropCode.Width);
            // Width is marked by its rect part, while its color marker stays None.
            Assert.Equal(RectPartCode.Width, width.RectPartValue);
            Assert.Equal(ColorPropertyCode.None, width.Color);
        }

        [Fact]
        public void Methods_WithAndWithoutResult()
        {
            MethodSpec activate = ObjectModelCatalog.GetMethodDefinition(MethCode.ActivateWindow);
            // TypeCode.Empty marks a method that returns no result, and ActivateWindow also names
            // no parameters.
            Assert.Equal(TypeCode.Empty, activate.Result);
            Assert.Empty(activate.Names);

            MethodSpec shutdown = ObjectModelCatalog.GetMethodDefinition(MethCode.Shutdown);
            Assert.Equal(TypeCode.Int32, shutdown.Result);

            MethodSpec addReference = ObjectModelCatalog.GetMethodDefinition(MethCode.AddReference);
            Assert.Equal(TraceConstants.Action, addReference.Trace);
            // Names lists the parameters in their declared order, so the order here is compared as
            // well as the content.
            Assert.Equal(new[] { "assembly", "imports", "sandboxRules" }, addReference.Names);
        }

        [Fact]
        public void Events_PairEachArgumentWithItsMode()
        {
            // Each code from 0 up to, but not including, Max is looked up, and the returned spec
            // must report the same code.
            for (EventCode code = 0; code < EventCode.Max; code++)
            {
                EventSpec spec = ObjectModelCatalog.GetEventDefinition(code);
                Assert.Equal(code, spec.Code);
                // A null IoMode counts as length 0, so an event without modes must have no names,
                // and otherwise each name pairs with one mode.
                Assert.Equal(spec.IoMode?.Length ?? 0, spec.Names.Length);
            }
        }
    }
}
