/*
 * Translates values between the uFdiUIP display-side types (the Dpi and uFdiUIP.DataTypes classes)
 * and the Fdi device-access types, and maps WPF MessageBox enums to and from their uFdiUIP
 * counterparts. Requests go toward Fdi: node specifiers, subscription items, read and write
 * specifiers and audit-trail notifications. Results come back as browse results, notifications,
 * read and write results and subscription ids. The list converters reuse the element converters,
 * such as ToDpiDataValue, ToDpiStatusCode, ToDpiErrorInfo, ToFdiNodeSpecifier and
 * ToFdiAttributeType. All methods are static and keep no state. The read and write result
 * converters pair each result with the request list by position, so they need the same list that
 * built the request.
 */
using uFdiUIP.DataTypes;
using Fdi;
using Fdi.DataTypes;
using Fdi.DeviceAccess;
using Fdi.Frame.AuditTrail;
using uFdiUIP.Core.Common;
using DataValues = uFdiUIP.DataTypes.DataValues;
using AuditTrailNotification = Fdi.Frame.AuditTrail.AuditTrailNotification;
using DataType = uFdiUIP.DataTypes.DataType;
using LocalizedText = uFdiUIP.DataTypes.LocalizedText;
using StatusCode = uFdiUIP.DataTypes.StatusCode;
using System;

namespace uFdiUIP.Service
{
    /// <summary>
    /// The Extension class is used to convert from Display to Fdi data types and vice versa.
    /// </summary>
    internal static class Extension
    {
        /// <summary>
        /// Converts Display to Fdi type.
        /// </summary>
        /// <param name="nodeToBrowse">Dpi Node specifier.</param>
        /// <returns>Fdi Node specifier.</returns>
        internal static NodeSpecifier ToFdiNodeSpecifier(this DpiNodeSpecifier nodeToBrowse)
        {
            // A null specifier yields null rather than a default node. ToFdiSubscribeItemSpecifier
            // calls this for each item's Node, so an item without a Node produces a
            // MonitoredItemSpecifier whose node is null.
            NodeSpecifier fdiNodeSpecifier = null;

            if (nodeToBrowse == null)
            {
                return fdiNodeSpecifier;
            }

            // Only the path and the online flag are carried over. Whether the node is read online
            // or offline is decided here by the caller's UseOnline value.
            fdiNodeSpecifier = new NodeSpecifier(nodeToBrowse.NodePath, nodeToBrowse.UseOnline);

            return fdiNodeSpecifier;
        }

        /// <summary>
        /// Converts Display to Fdi type.
        /// </summary>
        /// <param name="attributeType">Dpi attribute type.</param>
        /// <returns>Fdi Attribute type.</returns>
        internal static Fdi.DeviceAccess.AttributeType ToFdiAttributeType(this DataTypes.AttributeType attributeType)
        {
            // Each case maps a member to the Fdi member of the same name. Any value not listed
            // falls to NodeClass instead of throwing, so an unmapped attribute is quietly
            // requested as NodeClass.
            switch (attributeType)
            {
                case DataTypes.AttributeType.NodeClass:
                    return Fdi.DeviceAccess.AttributeType.NodeClass;
                case DataTypes.AttributeType.Description:
                    return Fdi.DeviceAccess.AttributeType.Description;
                case DataTypes.AttributeType.DequeueMethod:
                    return Fdi.DeviceAccess.AttributeType.DequeueMethod;
                case DataTypes.AttributeType.DisplayName:
                    return Fdi.DeviceAccess.AttributeType.DisplayName;
                case DataTypes.AttributeType.Label:
                    return Fdi.DeviceAccess.AttributeType.Label;
                case DataTypes.AttributeType.AccessLevel:
                    return Fdi.DeviceAccess.AttributeType.AccessLevel;
                case DataTypes.AttributeType.ValueRank:
                    return Fdi.DeviceAccess.AttributeType.ValueRank;
                case DataTypes.AttributeType.ArrayDimensions:
                    return Fdi.DeviceAccess.AttributeType.ArrayDimensions;
                case DataTypes.AttributeType.EUInformation:
                    return Fdi.DeviceAccess.AttributeType.EUInformation;
                case DataTypes.AttributeType.SemanticsChanged:
                    return Fdi.DeviceAccess.AttributeType.SemanticsChanged;
                case DataTypes.AttributeType.UserAccessLevel:
                    return Fdi.DeviceAccess.AttributeType.UserAccessLevel;
                case DataTypes.AttributeType.MaxQueueSize:
                    return Fdi.DeviceAccess.AttributeType.MaxQueueSize;
                case DataTypes.AttributeType.QueueSize:
                    return Fdi.DeviceAccess.AttributeType.QueueSize;
                case DataTypes.AttributeType.MinimumSamplingInterval:
                    return Fdi.DeviceAccess.AttributeType.MinimumSamplingInterval;
                case DataTypes.AttributeType.Value:
                    return Fdi.DeviceAccess.AttributeType.Value;
                case DataTypes.AttributeType.Type:
                    return Fdi.DeviceAccess.AttributeType.Type;
                case DataTypes.AttributeType.InitialState:
                    return Fdi.DeviceAccess.AttributeType.InitialState;

                // This fallback is also what ToFdiSubscribeItemSpecifier and ToFdiReadSpecifier
                // receive for unlisted attributes, because they both convert through this method.
                default:
                    return Fdi.DeviceAccess.AttributeType.NodeClass;
            }
        }

        /// <summary>
        /// Converts Fdi to Display type.
        /// </summary>
        /// <param name="fdiBrowseResult">Fdi browse result.</param>
        /// <returns>Dpi browse result.</returns>
        internal static DpiList<DpiBrowseResult> ToDpiBrowseResult(this FdiList<BrowseResult> fdiBrowseResult)
        {
            DpiList<DpiBrowseResult> browseResult = null;

            // A null input list gives a null output list, not an empty one, so callers must handle
            // null separately from "no children".
            if (fdiBrowseResult == null)
            {
                return browseResult;
            }

            browseResult = new DpiList<DpiBrowseResult>();

            fdiBrowseResult.ForEach((result) =>
            {
                // Null entries are skipped rather than copied, so the output can be shorter than
                // the input. For example, three browse results with the middle one null give a
                // list of two.
                if (result == null)
                {
                    return;
                }

                // Only NodePath, Name and Label are copied into the display-side browse result.
                browseResult.Add(new DpiBrowseResult(result.NodePath, result.Name, result.Label));
            });

            return browseResult;
        }

        /// <summary>
        /// Converts Display to Fdi type.
        /// </summary>
        /// <param name="itemsToSubscribe">The subscribe item specifier.</param>
        /// <returns>The monitoring item specifier.</returns>
        internal static FdiList<MonitoredItemSpecifier> ToFdiSubscribeItemSpecifier(
            this DpiList<SubscribeItemSpecifier> itemsToSubscribe)
        {
            FdiList<MonitoredItemSpecifier> fdiSubscribeItemSpecifier = null;

            // Null input gives null output. A non-null but empty input gives an empty Fdi list.
            if (itemsToSubscribe == null)
            {
                return fdiSubscribeItemSpecifier;
            }

            fdiSubscribeItemSpecifier = new FdiList<MonitoredItemSpecifier>();

            // Null items are skipped, so the Fdi list can hold fewer specifiers than the caller
            // passed in.
            itemsToSubscribe.ForEach((subscribeItem) =>
            {
                if (subscribeItem == null)
                {
                    return;
                }

                // The node and attribute go through the single-value converters in this class.
                // ClientHandle and SamplingInterval are passed unchanged, and the same
                // ClientHandle comes back on each ChangeNotificationData that
                // ToDpiNotificationData converts.
                fdiSubscribeItemSpecifier.Add(new MonitoredItemSpecifier(
                    ToFdiNodeSpecifier(subscribeItem.Node),
                    ToFdiAttributeType(subscribeItem.AttributeType),
                    subscribeItem.ClientHandle,
                    subscribeItem.SamplingInterval));
            });

            return fdiSubscribeItemSpecifier;
        }

        /// <summary>
        /// Converts Fdi to Display type.
        /// </summary>
        /// <param name="fdiSubscriptionId">Fdi subscribe result.</param>
        /// <returns>Dpi subscribe result.</returns>
        internal static DpiSubscriptionId ToDpiSubscriptionId(this SubscriptionId fdiSubscriptionId)
        {
            DpiSubscriptionId dpiSubscriptionId = null;

            if (fdiSubscriptionId == null)
            {
                return dpiSubscriptionId;
            }

            // Only RevisedUpdateRate reaches the display side, and no other member of the Fdi
            // subscription id is copied.
            dpiSubscriptionId = new DpiSubscriptionId(fdiSubscriptionId.RevisedUpdateRate);

            return dpiSubscriptionId;
        }

        /// <summary>
        /// Converts Fdi to Display type.
        /// </summary>
        /// <param name="fdiNotificationData">Fdi notification data.</param>
        /// <returns>Dpi notification data.</returns>
        internal static DpiList<NotificationData> ToDpiNotificationData(this FdiList<ChangeNotificationData> fdiNotificationData)
        {
            DpiList<NotificationData> dpiNotificationData = null;

            // Null input returns null, and null notifications inside the list are skipped.
            if (fdiNotificationData == null)
            {
                return dpiNotificationData;
            }

            dpiNotificationData = new DpiList<NotificationData>();

            fdiNotificationData.ForEach((data) =>
            {
                if (data == null)
                {
                    return;
                }

                // Value, StatusCode and InnerErrorInfo go through ToDpiDataValue, ToDpiStatusCode
                // and ToDpiErrorInfo. ToDpiDataValue throws InvalidOperationException for an
                // unknown data type, and this lambda does not catch it. The timestamps and
                // ClientHandle are passed through unchanged.
                dpiNotificationData.Add(new NotificationData(
                    ToDpiDataValue(data.Value),
                    ToDpiStatusCode(data.StatusCode),
                    data.SourceTimestamp,
                    data.ServerTimestamp,
                    data.ClientHandle,
                    ToDpiErrorInfo(data.InnerErrorInfo)));
            });

            return dpiNotificationData;
        }

        /// <summary>
        /// Converts Fdi to Display type.
        /// </summary>
        /// <param name="dataValue">Fdi Data Value.</param>
        /// <returns>Dpi Data Value.</returns>
        internal static DataValues.DataValue ToDpiDataValue(this DataValue dataValue)
        {
            // A null reference returns null. This differs from a DataValue whose DataType is Null,
            // which produces a NullValue object.
            if (dataValue == null)
            {
                return null;
            }

            // The case is chosen by the DataType tag, not by the runtime class of Value. Each
            // branch then casts Value to the CLR type that the tag names, so a tag that does not
            // match its value makes the cast throw.
            switch (dataValue.DataType)
            {
                case Fdi.DataTypes.DataType.Null:
                    return new DataValues.NullValue();
                case Fdi.DataTypes.DataType.Float:
                    return new DataValues.FloatValue((float)dataValue.Value);
                case Fdi.DataTypes.DataType.Double:
                    return new DataValues.DoubleValue((double)dataValue.Value);
                case Fdi.DataTypes.DataType.Byte:
                    return new DataValues.ByteValue((byte)dataValue.Value);
                case Fdi.DataTypes.DataType.SByte:
                    return new DataValues.SByteValue((sbyte)dataValue.Value);
                case Fdi.DataTypes.DataType.Int:
                    return new DataValues.IntValue((int)dataValue.Value);
                // Short values are widened to int and wrapped in IntValue, because no
                // short-specific value class is used here. For example, a short of -5 arrives as
                // IntValue(-5).
                case Fdi.DataTypes.DataType.Short:
                    return new DataValues.IntValue((short)dataValue.Value);
                case Fdi.DataTypes.DataType.Long:
                    return new DataValues.LongValue((long)dataValue.Value);
                case Fdi.DataTypes.DataType.UShort:
                    return new DataValues.UShortValue((ushort)dataValue.Value);
                case Fdi.DataTypes.DataType.UInt:
                    return new DataValues.UIntValue((uint)dataValue.Value);
                case Fdi.DataTypes.DataType.ULong:
                    return new DataValues.ULongValue((ulong)dataValue.Value);
                case Fdi.DataTypes.DataType.DateTime:
                    return new DataValues.DateTimeValue((DateTime)dataValue.Value);
                case Fdi.DataTypes.DataType.TimeSpan:
                    return new DataValues.TimeSpanValue((TimeSpan)dataValue.Value);
                case Fdi.DataTypes.DataType.String:
                    return new DataValues.StringValue((string)dataValue.Value);
                // Unlike the other branches, Binary casts the DataValue itself to the Fdi
                // BinaryValue subtype and reads that subtype's Value. An object that reports
                // Binary but is another class throws InvalidCastException.
                case Fdi.DataTypes.DataType.Binary:
                    return new DataValues.BinaryValue(((Fdi.DataTypes.BinaryValue)dataValue).Value);
                case Fdi.DataTypes.DataType.Boolean:
                    return new DataValues.BooleanValue((bool)dataValue.Value);
                case Fdi.DataTypes.DataType.EUInfo:
                    var euInfoValue = dataValue.Value as Fdi.DataTypes.EUInfo;
                    LocalizedText localizedText = null;
                    // A missing EUInfo or a missing DisplayName leaves localizedText null. UnitId
                    // is still read from euInfoValue on the next line.
                    if (euInfoValue != null && euInfoValue.DisplayName != null)
                    {
                        localizedText = new LocalizedText(euInfoValue.DisplayName.Text, euInfoValue.DisplayName.Locale);
                    }

                    // The unit id and the optional localized display name are rebuilt as new
                    // uFdiUIP EUInfo and EUInfoValue objects.
                    return new DataValues.EUInfoValue(new DataValues.EUInfo(euInfoValue.UnitId, localizedText));
                case Fdi.DataTypes.DataType.LocalizedText:
                    // A value that is not an Fdi LocalizedText yields an empty LocalizedTextValue
                    // instead of an exception.
                    var lztValue = dataValue.Value as Fdi.DataTypes.LocalizedText;
                    if (lztValue == null)
                    {
                        return new DataValues.LocalizedTextValue();
                    }

                    return new DataValues.LocalizedTextValue(new LocalizedText(lztValue.Text, lztValue.Locale));
                // Tags with no case here, including any the Fdi enum has beyond these, throw
                // instead of returning a fallback value.
                default:
                    throw new InvalidOperationException("Unknown Data Value type.");
            }
        }

        /// <summary>
        /// Converts Display to Fdi type.
        /// </summary>
        /// <param name="dataValue">Dpi Data Value.</param>
        /// <returns>Fdi Data Value.</returns>
        internal static DataValue ToFdiDataValue(this DataValues.DataValue dataValue)
        {
            // This is the reverse of ToDpiDataValue. A null reference returns null, and
            // DataType.Null produces an Fdi NullValue.
            if (dataValue == null)
            {
                return null;
            }

            // As in ToDpiDataValue, the DataType tag selects the branch and Value is cast to the
            // matching CLR type.
            switch (dataValue.DataType)
            {
                case DataType.Null:
                    return new Fdi.DataTypes.NullValue();
                case DataType.Float:
                    return new Fdi.DataTypes.FloatValue((float)dataValue.Value);
                case DataType.Double:
                    return new Fdi.DataTypes.DoubleValue((double)dataValue.Value);
                case DataType.Byte:
                    return new Fdi.DataTypes.ByteValue((byte)dataValue.Value);
                case DataType.SByte:
                    return new Fdi.DataTypes.SByteValue((sbyte)dataValue.Value);
                case DataType.Int:
                    return new Fdi.DataTypes.IntValue((int)dataValue.Value);
                // Short again becomes an Fdi IntValue, so a short written from the display side
                // reaches Fdi as an int.
                case DataType.Short:
                    return new Fdi.DataTypes.IntValue((short)dataValue.Value);
                case DataType.Long:
                    return new Fdi.DataTypes.LongValue((long)dataValue.Value);
                case DataType.UShort:
                    return new Fdi.DataTypes.UShortValue((ushort)dataValue.Value);
                case DataType.UInt:
                    return new Fdi.DataTypes.UIntValue((uint)dataValue.Value);
                case DataType.ULong:
                    return new Fdi.DataTypes.ULongValue((ulong)dataValue.Value);
                case DataType.DateTime:
                    return new Fdi.DataTypes.DateTimeValue((DateTime)dataValue.Value);
                case DataType.TimeSpan:
                    return new Fdi.DataTypes.TimeSpanValue((TimeSpan)dataValue.Value);
                case DataType.String:
                    return new Fdi.DataTypes.StringValue((string)dataValue.Value);
                // The Binary branch casts the whole DataValue to the uFdiUIP BinaryValue subtype,
                // as the reverse direction does.
                case DataType.Binary:
                    return new Fdi.DataTypes.BinaryValue(((DataValues.BinaryValue)dataValue).Value);
                case DataType.Boolean:
                    return new Fdi.DataTypes.BooleanValue((bool)dataValue.Value);
                // RightsFlags is handled only in this direction. Value is cast to the Fdi
                // AccessRight type and wrapped in AccessRightsValue.
                case DataType.RightsFlags:
                    return new Fdi.DataTypes.AccessRightsValue((Fdi.DataTypes.AccessRight)dataValue.Value);
                case DataType.EUInfo:
                    // The same null-guard pattern as in ToDpiDataValue applies: a missing display
                    // name leaves the text null, but a value that is not a uFdiUIP EUInfo fails at
                    // UnitId.
                    var euInfoValue = dataValue.Value as DataValues.EUInfo;
                    Fdi.DataTypes.LocalizedText localizedText = null;
                    if (euInfoValue != null && euInfoValue.DisplayName != null)
                    {
                        localizedText = new Fdi.DataTypes.LocalizedText(euInfoValue.DisplayName.Text, euInfoValue.DisplayName.Locale);
                    }

                    return new Fdi.DataTypes.EUInfoValue(new Fdi.DataTypes.EUInfo(euInfoValue.UnitId, localizedText));
                case DataType.LocalizedText:
                    // As in ToDpiDataValue, a value that is not a uFdiUIP LocalizedText gives an
                    // empty LocalizedTextValue instead of throwing.
                    var lztValue = dataValue.Value as LocalizedText;
                    if (lztValue == null)
                    {
                        return new Fdi.DataTypes.LocalizedTextValue();
                    }

                    return new Fdi.DataTypes.LocalizedTextValue(new Fdi.DataTypes.LocalizedText(lztValue.Text, lztValue.Locale));
                default:
                    // Unknown tags throw InvalidOperationException. ToFdiWriteSpecifier does not
                    // catch it, so the exception leaves that method.
                    throw new InvalidOperationException("Unknown Data Value type.");
            }
        }

        /// <summary>
        /// Converts Display to Fdi type.
        /// </summary>
        /// <param name="progressInfo">Dpi progress info.</param>
        /// <returns>Fdi progress info.</returns>
        internal static Fdi.ProgressInfo ToFdiProgressInfo(this DataTypes.ProgressInfo progressInfo)
        {
            Fdi.ProgressInfo fdiProgressInfo = null;

            // Null progress gives null. Otherwise only PercentComplete is carried into the Fdi
            // ProgressInfo.
            if (progressInfo == null)
            {
                return fdiProgressInfo;
            }

            fdiProgressInfo = new Fdi.ProgressInfo(progressInfo.PercentComplete);

            return fdiProgressInfo;
        }

        /// <summary>
        /// Converts Fdi to Display type.
        /// </summary>
        /// <param name="statusCode">Fdi Device Access status code.</param>
        /// <returns>Dpi status code.</returns>
        internal static StatusCode ToDpiStatusCode(this Fdi.DeviceAccess.StatusCode statusCode)
        {
            // Every listed code maps to the display code of the same name. Any other value becomes
            // the generic Bad, so an unrecognised code still reads as a failure and never as Good.
            switch (statusCode)
            {
                case Fdi.DeviceAccess.StatusCode.Good:
                    return StatusCode.Good;
                case Fdi.DeviceAccess.StatusCode.GoodCompletesAsynchronously:
                    return StatusCode.GoodCompletesAsynchronously;
                case Fdi.DeviceAccess.StatusCode.Uncertain:
                    return StatusCode.Uncertain;
                case Fdi.DeviceAccess.StatusCode.Bad:
                    return StatusCode.Bad;
                case Fdi.DeviceAccess.StatusCode.BadTimeout:
                    return StatusCode.BadTimeout;
                case Fdi.DeviceAccess.StatusCode.BadUnexpectedError:
                    return StatusCode.BadUnexpectedError;
                case Fdi.DeviceAccess.StatusCode.BadInternalError:
                    return StatusCode.BadInternalError;
                case Fdi.DeviceAccess.StatusCode.BadOutOfMemory:
                    return StatusCode.BadOutOfMemory;
                case Fdi.DeviceAccess.StatusCode.BadCommunicationError:
                    return StatusCode.BadCommunicationError;
                case Fdi.DeviceAccess.StatusCode.BadEncodingError:
                    return StatusCode.BadEncodingError;
                case Fdi.DeviceAccess.StatusCode.BadDecodingError:
                    return StatusCode.BadDecodingError;
                case Fdi.DeviceAccess.StatusCode.BadRequestTooLarge:
                    return StatusCode.BadRequestTooLarge;
                case Fdi.DeviceAccess.StatusCode.BadResponseTooLarge:
                    return StatusCode.BadResponseTooLarge;
                case Fdi.DeviceAccess.StatusCode.BadInvalidArgument:
                    return StatusCode.BadInvalidArgument;
                case Fdi.DeviceAccess.StatusCode.BadNodeIdUnknown:
                    return StatusCode.BadNodeIdUnknown;
                case Fdi.DeviceAccess.StatusCode.BadAttributeIdInvalid:
                    return StatusCode.BadAttributeIdInvalid;
                case Fdi.DeviceAccess.StatusCode.BadNodeIdExists:
                    return StatusCode.BadNodeIdExists;
                case Fdi.DeviceAccess.StatusCode.BadNodeClassInvalid:
                    return StatusCode.BadNodeClassInvalid;
                case Fdi.DeviceAccess.StatusCode.BadParentNodeIdInvalid:
                    return StatusCode.BadParentNodeIdInvalid;
                case Fdi.DeviceAccess.StatusCode.BadReferenceTypeIdInvalid:
                    return StatusCode.BadReferenceTypeIdInvalid;
                case Fdi.DeviceAccess.StatusCode.BadReferenceNotAllowed:
                    return StatusCode.BadReferenceNotAllowed;
                case Fdi.DeviceAccess.StatusCode.BadBrowseDirectionInvalid:
                    return StatusCode.BadBrowseDirectionInvalid;
                case Fdi.DeviceAccess.StatusCode.BadNodeNotInView:
                    return StatusCode.BadNodeNotInView;
                case Fdi.DeviceAccess.StatusCode.BadTypeDefinitionInvalid:
                    return StatusCode.BadTypeDefinitionInvalid;
                case Fdi.DeviceAccess.StatusCode.BadAttributeIdInvalidInAttribute:
                    return StatusCode.BadAttributeIdInvalidInAttribute;
                case Fdi.DeviceAccess.StatusCode.BadPresentationError:
                    return StatusCode.BadPresentationError;
                case Fdi.DeviceAccess.StatusCode.BadIndexRangeInvalid:
                    return StatusCode.BadIndexRangeInvalid;
                case Fdi.DeviceAccess.StatusCode.BadIndexRangeNoData:
                    return StatusCode.BadIndexRangeNoData;
                case Fdi.DeviceAccess.StatusCode.BadNotReadable:
                    return StatusCode.BadNotReadable;
                case Fdi.DeviceAccess.StatusCode.BadNotWritable:
                    return StatusCode.BadNotWritable;
                case Fdi.DeviceAccess.StatusCode.BadDataEncodingUnsupported:
                    return StatusCode.BadDataEncodingUnsupported;
                case Fdi.DeviceAccess.StatusCode.BadInvalidTimestamp:
                    return StatusCode.BadInvalidTimestamp;
                case Fdi.DeviceAccess.StatusCode.BadLanguageNotSupported:
                    return StatusCode.BadLanguageNotSupported;
                case Fdi.DeviceAccess.StatusCode.BadOutOfRange:
                    return StatusCode.BadOutOfRange;
                case Fdi.DeviceAccess.StatusCode.BadNoCommunication:
                    return StatusCode.BadNoCommunication;
                case Fdi.DeviceAccess.StatusCode.BadDataTypeIdUnknown:
                    return StatusCode.BadDataTypeIdUnknown;
                case Fdi.DeviceAccess.StatusCode.BadConnectionRejected:
                    return StatusCode.BadConnectionRejected;
                case Fdi.DeviceAccess.StatusCode.BadCertificateInvalid:
                    return StatusCode.BadCertificateInvalid;
                case Fdi.DeviceAccess.StatusCode.BadInvalidFdiData:
                    return StatusCode.BadInvalidFdiData;
                // This fallback is what ToDpiNotificationData, ToDpiReadResult and
                // ToDpiWriteResult report for codes not listed above.
                default:
                    return StatusCode.Bad;
            }
        }

        /// <summary>
        /// Converts Fdi to Display type.
        /// </summary>
        /// <param name="errorInfo">Fdi innerError info.</param>
        /// <returns>Dpi innerError info.</returns>
        internal static DiagnosticInformation ToDpiErrorInfo(this InnerErrorInfo errorInfo)
        {
            DiagnosticInformation diagnosticInfo = null;

            // No inner error gives a null DiagnosticInformation. That null then flows into the
            // notification, read and write results built from it.
            if (errorInfo == null)
            {
                return diagnosticInfo;
            }

            // ErrorText may be null. The null-conditional reads then yield a LocalizedText with
            // null text and locale instead of throwing.
            var errorText = new LocalizedText(errorInfo.ErrorText?.Text, errorInfo.ErrorText?.Locale);
            diagnosticInfo = new DiagnosticInformation(errorInfo.SymbolicId, errorText);
            diagnosticInfo.SymbolicId = errorInfo.SymbolicId;

            return diagnosticInfo;
        }

        /// <summary>
        /// Converts Fdi to Display type.
        /// </summary>
        /// <param name="subscribeResult">The subscribe result.</param>
        /// <returns>The monitoring item.</returns>
        internal static FdiList<MonitoredItemId> ToFdiMonitoredItemId(this FdiList<SubscribeResult> subscribeResult)
        {
            FdiList<MonitoredItemId> fdiMonitoredItem = null;

            // Null input returns null. For each non-null SubscribeResult only its MonitoredItemId
            // is kept, in the order of the results, so the output stays an Fdi-typed list.
            if (subscribeResult == null)
            {
                return fdiMonitoredItem;
            }

            fdiMonitoredItem = new FdiList<MonitoredItemId>();

            subscribeResult.ForEach((item) =>
            {
                if (item == null)
                {
                    return;
                }

                fdiMonitoredItem.Add(item.MonitoredItemId);
            });

            return fdiMonitoredItem;
        }

        /// <summary>
        /// Converts Display to Fdi type.
        /// </summary>
        /// <param name="dpiReadSpecifier">Dpi read specifier.</param>
        /// <param name="context">Device access parameter.</param>
        /// <returns>Fdi read specifier.</returns>
        internal static FdiList<Fdi.DeviceAccess.ReadSpecifier> ToFdiReadSpecifier(this DataTypes.DpiList<DataTypes.ReadSpecifier> dpiReadSpecifier, OperationContext context)
        {
            FdiList<Fdi.DeviceAccess.ReadSpecifier> fdiReadSpecifier = new FdiList<Fdi.DeviceAccess.ReadSpecifier>();

            // This converter returns an empty list, not null, both when the specifiers are null
            // and when the context is null.
            if (dpiReadSpecifier == null || context == null)
            {
                return fdiReadSpecifier;
            }

            // The online flag is worked out once from the context and applied to every node in the
            // batch. Only OperationMode.OnlineMode gives true, and any other mode reads offline.
            bool useOnline = context.OperationMode == OperationMode.OnlineMode;
            dpiReadSpecifier.ForEach((item) =>
            {
                if (item == null)
                {
                    return;
                }

                // The range stays null when the item has none. Otherwise its StartIndex and
                // EndIndex are copied into an Fdi ArrayIndexRange.
                Fdi.DeviceAccess.ArrayIndexRange arrayIndexRange = null;
                if (item.ArrayIndexRange != null)
                {
                    arrayIndexRange = new Fdi.DeviceAccess.ArrayIndexRange(item.ArrayIndexRange.StartIndex, item.ArrayIndexRange.EndIndex);
                }

                // The item's Name is used as the node path. The attribute goes through
                // ToFdiAttributeType, so unlisted attributes become NodeClass.
                var node = new NodeSpecifier(item.Name, useOnline);
                var attribute = ToFdiAttributeType(item.AttributeType);
                fdiReadSpecifier.Add(new Fdi.DeviceAccess.ReadSpecifier(node, attribute, arrayIndexRange));
            });

            return fdiReadSpecifier;
        }

        /// <summary>
        /// Converts Fdi to Display type.
        /// </summary>
        /// <param name="fdiReadResult">Fdi read result.</param>
        /// <param name="itemsToRead">Dpi read specifier.</param>
        /// <returns>Dpi read result.</returns>
        internal static DataTypes.DpiList<DataTypes.ReadResult> ToDpiReadResult(this FdiList<Fdi.DeviceAccess.ReadResult> fdiReadResult, DataTypes.DpiList<DataTypes.ReadSpecifier> itemsToRead)
        {
            DpiList<DataTypes.ReadResult> dpiReadResult = new DpiList<DataTypes.ReadResult>();

            // A null Fdi result list gives an empty display list rather than null.
            if (fdiReadResult == null)
            {
                return dpiReadResult;
            }

            fdiReadResult.ForEach((result) =>
            {
                if (result == null)
                {
                    return;
                }

                // ToDpiDataValue returns null for a null Value, and it throws for an unknown type
                // tag.
                var value = result.Value.ToDpiDataValue();
                var statusCode = result.StatusCode.ToDpiStatusCode();
                var errorInfo = result.InnerErrorInfo.ToDpiErrorInfo();
                // The name is looked up by the result's position in fdiReadResult, so results must
                // follow the order of itemsToRead, and itemsToRead needs an entry at each index.
                // For example, the second result takes itemsToRead[1].Name.
                int itemId = fdiReadResult.IndexOf(result);

                dpiReadResult.Add(new DataTypes.ReadResult(value, statusCode, result.SourceTimestamp, result.ServerTimestamp, errorInfo)
                {
                    Name = itemsToRead[itemId].Name
                });
            });

            return dpiReadResult;
        }

        /// <summary>
        /// Converts Display to Fdi type.
        /// </summary>
        /// <param name="dpiWriteSpecifier">Dpi write specifier.</param>
        /// <param name="context">Device access parameter.</param>
        /// <returns>Fdi write specifier.</returns>
        internal static FdiList<Fdi.DeviceAccess.WriteSpecifier> ToFdiWriteSpecifier(this DataTypes.DpiList<DataTypes.WriteSpecifier> dpiWriteSpecifier, OperationContext context)
        {
            FdiList<Fdi.DeviceAccess.WriteSpecifier> fdiWriteSpecifier = new FdiList<Fdi.DeviceAccess.WriteSpecifier>();

            // A null specifier list gives an empty Fdi list. Unlike ToFdiReadSpecifier, this
            // method reads context.OperationMode without checking context.
            if (dpiWriteSpecifier == null)
            {
                return fdiWriteSpecifier;
            }

            // As for reads, every node in the batch shares one flag, which is true only for
            // OperationMode.OnlineMode.
            bool useOnline = context.OperationMode == OperationMode.OnlineMode;

            dpiWriteSpecifier.ForEach((item) =>
            {
                if (item == null)
                {
                    return;
                }

                Fdi.DeviceAccess.ArrayIndexRange arrayIndexRange = null;
                if (item.ArrayIndexRange != null)
                {
                    // The optional range is copied field by field, as in ToFdiReadSpecifier.
                    arrayIndexRange = new Fdi.DeviceAccess.ArrayIndexRange(item.ArrayIndexRange.StartIndex, item.ArrayIndexRange.EndIndex);
                }

                var node = new NodeSpecifier(item.Name, useOnline);
                // The value goes through ToFdiDataValue. A null value stays null, and an unknown
                // type tag throws InvalidOperationException out of this method.
                var value = item.Value.ToFdiDataValue();

                fdiWriteSpecifier.Add(new Fdi.DeviceAccess.WriteSpecifier(node, value, arrayIndexRange));
            });
            return fdiWriteSpecifier;
        }

        /// <summary>
        /// Converts Fdi to Display type.
        /// </summary>
        /// <param name="fdiWriteResult">Fdi write result.</param>
        /// <param name="variablesToWrite">Dpi write specifier.</param>
        /// <returns>Dpi write result.</returns>
        internal static DataTypes.DpiList<DataTypes.WriteResult> ToDpiWriteResult(this FdiList<Fdi.DeviceAccess.WriteResult> fdiWriteResult, DataTypes.DpiList<DataTypes.WriteSpecifier> variablesToWrite)
        {
            DataTypes.DpiList<DataTypes.WriteResult> dpiWriteResult = new DataTypes.DpiList<DataTypes.WriteResult>();

            // Results are paired with specifiers by index, so a null list or a count mismatch
            // returns an empty list instead of a partial pairing. For example, three results
            // against two specifiers give no results at all.
            if (fdiWriteResult == null || variablesToWrite == null || fdiWriteResult.Count != variablesToWrite.Count)
            {
                return dpiWriteResult;
            }

            for (int itemId = 0; itemId < fdiWriteResult.Count; itemId++)
            {
                // A null entry on either side skips that index, so the output can be shorter than
                // the input. For example, with entries 0 to 2 and entry 1 null, two results are
                // produced, named from specifiers 0 and 2.
                if (fdiWriteResult[itemId] == null || variablesToWrite[itemId] == null)
                {
                    continue;
                }

                // The Fdi ResultCode and inner error go through ToDpiStatusCode and
                // ToDpiErrorInfo. The name comes from the matching write specifier, not from the
                // Fdi result.
                var statusCode = fdiWriteResult[itemId].ResultCode.ToDpiStatusCode();
                var diagnosticInformation = fdiWriteResult[itemId].InnerErrorInfo.ToDpiErrorInfo();
                dpiWriteResult.Add(new DataTypes.WriteResult(variablesToWrite[itemId].Name, statusCode, diagnosticInformation));
            }

            return dpiWriteResult;
        }

        /// <summary>
        /// Converts Display to Fdi type.
        /// </summary>
        /// <param name="auditTrailNotifications">Dpi AuditTrail Notification.</param>
        /// <returns>Fdi AuditTrail Notification.</returns>
        internal static FdiList<AuditTrailNotification> ToFdiAuditTrailNotifications(this DpiList<DataTypes.AuditTrailNotification> auditTrailNotifications)
        {
            FdiList<AuditTrailNotification> fdiAuditTrailNotifications = null;

            // Null input gives null output, and null notifications are skipped.
            if (auditTrailNotifications == null)
            {
                return fdiAuditTrailNotifications;
            }

            fdiAuditTrailNotifications = new FdiList<AuditTrailNotification>();

            auditTrailNotifications.ForEach((notification) =>
            {
                if (notification == null)
                {
                    return;
                }

                // The three subclass checks run in order, and the first match wins. A notification
                // of any other type adds nothing, so the Fdi list can be shorter than the input.
                if (notification is DataTypes.ParameterChangeNotification)
                {
                    var paraChangeNotification = notification as DataTypes.ParameterChangeNotification;
                    // The description is built from the parameter's name and its before and after
                    // descriptors. For example, name Temp with descriptors 20 and 25 gives
                    // "Parameter=Temp BeForeChange=20 AfterChange=25".
                    var description = "Parameter=" + paraChangeNotification.BeforeChange.Name + " BeForeChange=" + paraChangeNotification.BeforeChange.Descriptor + " AfterChange=" + paraChangeNotification.AfterChange.Descriptor;
                    fdiAuditTrailNotifications.Add(new AuditTrailNotification(description));
                }
                else if (notification is DataTypes.FunctionNotication)
                {
                    var functionNotication = notification as DataTypes.FunctionNotication;
                    // Function and general notifications pass only their Descriptor text as the
                    // Fdi description.
                    fdiAuditTrailNotifications.Add(new AuditTrailNotification(functionNotication.Descriptor));
                }
                else if (notification is DataTypes.GeneralNotification)
                {
                    var generalNotification = notification as DataTypes.GeneralNotification;
                    fdiAuditTrailNotifications.Add(new AuditTrailNotification(generalNotification.Descriptor));
                }
            });

            return fdiAuditTrailNotifications;
        }
        #region MessageBox

        /// <summary>
        /// Converts Windows to Display type.
        /// </summary>
        /// <param name="messageBoxResult">Windows MessageBoxResult.</param>
        /// <returns>Dpi MessageBoxResult.</returns>
        internal static MessageBoxResult ToDpiMessageBoxResult(this System.Windows.MessageBoxResult messageBoxResult)
        {
            // The five listed WPF results map to their counterparts, with OK becoming Ok. Any
            // other WPF value becomes None.
            switch (messageBoxResult)
            {
                case System.Windows.MessageBoxResult.None:
                    return MessageBoxResult.None;
                case System.Windows.MessageBoxResult.OK:
                    return MessageBoxResult.Ok;
                case System.Windows.MessageBoxResult.Cancel:
                    return MessageBoxResult.Cancel;
                case System.Windows.MessageBoxResult.Yes:
                    return MessageBoxResult.Yes;
                case System.Windows.MessageBoxResult.No:
                    return MessageBoxResult.No;
                default:
                    return MessageBoxResult.None;
            }
        }

        /// <summary>
        /// Converts Display to Windows type.
        /// </summary>
        /// <param name="buttonType">Dpi ButtonType.</param>
        /// <returns>Windows ButtonType.</returns>
        internal static System.Windows.MessageBoxButton ToWindowButton(this MessageButtons buttonType)
        {
            // Ok, OkCancel, YesNo and YesNoCancel map directly. Default becomes OKCancel, Cancel
            // becomes YesNoCancel, and any unlisted value also becomes OKCancel.
            switch (buttonType)
            {
                case MessageButtons.Ok:
                    return System.Windows.MessageBoxButton.OK;
                case MessageButtons.OkCancel:
                    return System.Windows.MessageBoxButton.OKCancel;
                case MessageButtons.YesNo:
                    return System.Windows.MessageBoxButton.YesNo;
                case MessageButtons.YesNoCancel:
                    return System.Windows.MessageBoxButton.YesNoCancel;
                case MessageButtons.Default:
                    return System.Windows.MessageBoxButton.OKCancel;
                case MessageButtons.Cancel:
                    return System.Windows.MessageBoxButton.YesNoCancel;
                default:
                    return System.Windows.MessageBoxButton.OKCancel;
            }
        }

        /// <summary>
        /// Converts Display to Windows type.
        /// </summary>
        /// <param name="messageType">Display Type.</param>
        /// <returns>Windows MessageBoxImage.</returns>
        internal static System.Windows.MessageBoxImage ToWindowMessageType(this MessageType messageType)
        {
            // Error maps to the Hand (stop) icon and Warning to Exclamation, and unmatched types
            // show the information icon.
            switch (messageType)
            {
                case MessageType.Error:
                    return System.Windows.MessageBoxImage.Hand;
                // Info maps to Asterisk, which is the same icon the default branch returns.
                case MessageType.Info:
                    return System.Windows.MessageBoxImage.Asterisk;
                case MessageType.Question:
                    return System.Windows.MessageBoxImage.Question;
                case MessageType.Warning:
                    return System.Windows.MessageBoxImage.Exclamation;
                default:
                    return System.Windows.MessageBoxImage.Asterisk;
            }
        }

        /// <summary>
        /// Converts Display to windows type.
        /// </summary>
        /// <param name="messageBoxResult">Dpi MessageBoxResult.</param>
        /// <returns>Windows MessageBoxResult.</returns>
        internal static System.Windows.MessageBoxResult ToWindowDefaultResult(this MessageBoxResult messageBoxResult)
        {
            // Only the uFdiUIP Null value gives WPF None, while uFdiUIP None gives No. Because of
            // this a round trip is not an identity. For example, WPF None becomes None through
            // ToDpiMessageBoxResult, then No here. Blank and Underscore both give OK, and unlisted
            // values give No.
            switch (messageBoxResult)
            {
                case MessageBoxResult.None:
                    return System.Windows.MessageBoxResult.No;
                case MessageBoxResult.Ok:
                    return System.Windows.MessageBoxResult.OK;
                case MessageBoxResult.Cancel:
                    return System.Windows.MessageBoxResult.Cancel;
                case MessageBoxResult.Yes:
                    return System.Windows.MessageBoxResult.Yes;
                case MessageBoxResult.No:
                    return System.Windows.MessageBoxResult.No;
                case MessageBoxResult.Blank:
                    return System.Windows.MessageBoxResult.OK;
                case MessageBoxResult.Underscore:
                    return System.Windows.MessageBoxResult.OK;
                case MessageBoxResult.Null:
                    return System.Windows.MessageBoxResult.None;
                default:
                    return System.Windows.MessageBoxResult.No;
            }
        }
        #endregion
    }
}
