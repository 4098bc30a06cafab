/*
 * Registers the Selrivan sensor plugin's services and UI group view models with an Autofac
 * container builder. Load first calls the base helpers for the common sensor parts, the plugin,
 * its device model type provider, texts and help tip storage. It then registers group content view
 * models and ties each one to the doc view model types listed in its "associatedDocTypes"
 * parameter. Some registrations also pass sorting indexes, help id sets, a switching signal
 * channel type or hint texts. The two static help id sets are created once and shared by every
 * registration that uses them.
 */
using System;

using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.SensorPlugin.Mdc;
using Ralrarex.Common.SensorPlugin.SscConfiguration;
using Ralrarex.Plugins.Sensors.Selrivan.Docs;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.InputOutput;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common;
using System.ComponentModel.DataAnnotations;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals;
using Ralrarex.Visuals.SensorPlugin;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.Selrivan
{
   public class Installer : SensorPluginInstaller
   {

      /// <summary>
      /// One instance serves all four SscConfigurationGroupViewModel registrations, so changing it
      /// changes the help ids for every switching signal channel group.
      /// </summary>
      private static readonly SscHelpIdSet SscHelpIdSet = new()
      {
         SwitchModes = "Selrivan.SwitchingModes"
      };

      /// <summary>
      /// Passed only to the MdcGroupViewModel registration.
      /// </summary>
      private static readonly MdcHelpIdSet MdcHelpIdSet = new() { MdcSource = "Selrivan.MdcSource" };

      protected override void Load( ContainerBuilder builder )
      {
         RegisterSensorCommons( builder );
         RegisterSensorPlugin<SensorPlugin>( builder );
         RegisterDeviceModelTypeProvider<SelrivanDeviceModelTypeProvider>( builder );
         RegisterPluginTexts<SelrivanPluginTexts>( builder );
         RegisterHelpTipStorage( builder );
         RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>( builder,
            "associatedDocTypes", new Type[] { typeof( SaveAndRestoreParametersDocViewModel ) } );
         RegisterGroupContentViewModelFor<OperationTimeGroupViewModel>( builder,
            "associatedDocTypes", new Type[] { typeof( Docs.CmDocViewModel ) } );
         // Measurement, states, process data out and switch counts all attach to the generic
         // device doc for SelrivanDeviceModelBase, so they appear together on any doc of that type.
         RegisterGroupContentViewModelFor<MeasurementGroupViewModel>( builder,
            "associatedDocTypes", new Type[] { typeof( DeviceDocBaseViewModel<SelrivanDeviceModelBase> ) } );
         RegisterGroupContentViewModelFor<StatesGroupViewModel>( builder,
            "associatedDocTypes", new Type[] { typeof( DeviceDocBaseViewModel<SelrivanDeviceModelBase> ) } );
         // This group gets its doc type as a generic argument of the helper rather than through an
         // "associatedDocTypes" array.
         RegisterGroupContentViewModelWithDocDependency<ConditionDataGroupViewModel, DeviceDocBaseViewModel<SelrivanDeviceModelBase>>( builder );
         RegisterGroupContentViewModelFor<ProcessDataOutGroupViewModel>( builder,
            "associatedDocTypes", new Type[] { typeof( DeviceDocBaseViewModel<SelrivanDeviceModelBase> ) } );
         RegisterGroupContentViewModelFor<SwitchCountsGroupViewModel>( builder,
            "associatedDocTypes", new Type[] { typeof( DeviceDocBaseViewModel<SelrivanDeviceModelBase> ) } );
         RegisterGroupContentViewModelFor<PowerSupplyGroupViewModel>( builder,
            "associatedDocTypes", new Type[] { typeof( CmDocViewModel ) } );
         RegisterGroupContentViewModelFor<DeviceTemperatureGroupViewModel>( builder,
            "associatedDocTypes", new Type[] { typeof( CmDocViewModel ) } );

         // Autofac matches each WithParameter name to a constructor parameter of the same name, so
         // renaming a parameter on the view model breaks that link. All four registrations expose
         // the same service, IGroupContentViewModel, so consumers must resolve the whole
         // collection. A single resolve returns only the last one registered. The hint text
         // collections are built once here, during Load, and every instance resolved from this
         // registration receives that same object.
         builder.RegisterType<SscConfigurationGroupViewModel>().As<IGroupContentViewModel>()
            .WithParameter( "sscType", SscType.Ssc1 )
            .WithParameter( "associatedDocTypes", new[] { typeof( Ssc1DocViewModelBase ) } )
            .WithParameter( "sscHelpIdSet", SscHelpIdSet )
            .WithParameter( "hintTextCollections", SelrivanDeviceModelBase.CreateHintTextCollectionsForTeachBox() );

         // This registration builds its own hint text collection, separate from the one passed for
         // Ssc1.
         builder.RegisterType<SscConfigurationGroupViewModel>().As<IGroupContentViewModel>()
            .WithParameter( "sscType", SscType.Ssc2 )
            .WithParameter( "associatedDocTypes", new[] { typeof( Ssc2DocViewModelBase ) } )
            .WithParameter( "sscHelpIdSet", SscHelpIdSet )
            .WithParameter( "hintTextCollections", SelrivanDeviceModelBase.CreateHintTextCollectionsForTeachBox() );

         // Ssc3 and Ssc4 pass no "hintTextCollections", so Autofac must fill that constructor
         // argument from a default value or from the container.
         builder.RegisterType<SscConfigurationGroupViewModel>().As<IGroupContentViewModel>()
            .WithParameter( "sscType", SscType.Ssc3 )
            .WithParameter( "associatedDocTypes", new[] { typeof( Ssc3DocViewModelBase ) } )
            .WithParameter( "sscHelpIdSet", SscHelpIdSet );

         builder.RegisterType<SscConfigurationGroupViewModel>().As<IGroupContentViewModel>()
            .WithParameter( "sscType", SscType.Ssc4 )
            .WithParameter( "associatedDocTypes", new[] { typeof( Ssc4DocViewModelBase ) } )
            .WithParameter( "sscHelpIdSet", SscHelpIdSet );

         builder.RegisterType<MdcGroupViewModel>().As<IGroupContentViewModel>()
            .WithParameter( "associatedDocTypes", new[] { typeof( DataAcquisitionDocViewModelBase ) } )
            .WithParameter( "mdcHelpIdSet", MdcHelpIdSet );

         builder.RegisterType<LocalUserInterfaceGroupViewModel>().As<IGroupContentViewModel>()
            .WithParameter( "associatedDocTypes", new[] { typeof( LocalUserInterfaceDocViewModelBase ) } )
            .WithParameter( "sortingIndex", 3 );

         // The two digital outputs use consecutive indexes, 13 and 14, so output 1 and output 2
         // keep a fixed order relative to each other and to the local user interface group at 3.
         builder.RegisterType<DigitalOutput1GroupViewModel>().As<IGroupContentViewModel>()
            .WithParameter( "associatedDocTypes", new[] { typeof( Docs.Bases.InputOutput.InputOutput1DocViewModelBase ) } )
            .WithParameter( "sortingIndex", 13 );

         builder.RegisterType<DigitalOutput2GroupViewModel>().As<IGroupContentViewModel>()
            .WithParameter( "associatedDocTypes", new[] { typeof( Docs.Bases.InputOutput.InputOutput2DocViewModelBase ) } )
            .WithParameter( "sortingIndex", 14 );

      }
   }
}
