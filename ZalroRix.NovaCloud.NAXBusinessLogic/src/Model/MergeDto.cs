/*
 * Describes one object that awaits a merge decision: its cloud and local versions, their
 * differences, the change type and the chosen merge operation. State, StateIcon and the two text
 * properties are computed lazily from ChangeType and MergeOperation and cached in fields. Setting
 * either enum clears every cache, so the next read recomputes them. Setting a text property parses
 * the text back into its enum and keeps the given text as the cache.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Model
{
    public class MergeDto
    {
        private MergeOperations _mergeOperation;
        private ChangeTypes _changeType;

        private Bitmap _steteIcon;
        private States? _state;

        private string _mergeOperationAsText;
        private string _changeOperationAsText;

        /// <summary>
        /// Keyed by property name, with one pair of values per property. PaymentDownloadService
        /// fills it only for plain conflicts.
        /// </summary>
        public Dictionary<string, Tuple<object, object>> Differences { get; set; }

        public object CloudObject { get; set; }

        public object LocalObject { get; set; }

        public object AdditionalObject { get; set; }

        public Guid Id { get; set; }

        public Guid NovaId { get; set; }

        public ObjectType ObjectType { get; set; }

        public ChangeTypes ChangeType
        {
            get { return _changeType; }
            set
            {
                ClearDependentProperties();
                _changeType = value;
            }
        }

        public MergeOperations MergeOperation
        {
            get
            {
                return _mergeOperation;
            }
            set
            {
                ClearDependentProperties();
                _mergeOperation = value;
            }
        }

        public string DisplayText { get; set; }

        public string ChangeTypeAsText
        {
            get { return _changeOperationAsText ?? (_changeOperationAsText = ChangeType.GetTranslation()); }
            set
            {
                // Order matters here: assigning ChangeType clears the cached texts, so the given
                // text has to be stored after it, or it would be wiped.
                ChangeType = value.ToChangeType();
                _changeOperationAsText = value;
            }
        }

        public string MergeOperationAsText
        {
            get { return _mergeOperationAsText ?? (_mergeOperationAsText = MergeOperation.GetTranslation()); }
            set
            {
                MergeOperation = value.ToMergeOperation();
                _mergeOperationAsText = value;
            }
        }

        /// <summary>
        /// An Unset operation gives Alert. Taking the remote object over a local deletion, or the
        /// local object over a remote deletion, gives Warning. Anything else gives Ok; for example,
        /// ConflictDeletedInLocalDB with TakeFromRemoteDB gives Warning.
        /// </summary>
        public States State
        {
            get
            {
                if (!_state.HasValue || !_state.HasValue)
                {
                    if (MergeOperation == MergeOperations.Unset)
                        _state = States.Alert;
                    else if (ChangeType == ChangeTypes.ConflictDeletedInLocalDB && MergeOperation == MergeOperations.TakeFromRemoteDB)
                        _state = States.Warning;
                    else if (ChangeType == ChangeTypes.ConflictDeletedInRemoteDB && MergeOperation == MergeOperations.TakeFromLocalDB)
                        _state = States.Warning;
                    else
                        _state = States.Ok;
                }
                return _state.Value;
            }
        }

        public Bitmap StateIcon
        {
            get
            {
                // The bitmap is picked once from State and stays cached until ChangeType or
                // MergeOperation is set again.
                if (_steteIcon == null)
                {
                    switch (State)
                    {
                        case States.Alert:
                            _steteIcon = Images.Alert;
                            break;

                        case States.Warning:
                            _steteIcon = Images.Warning;
                            break;

                        case States.Ok:
                        default:
                            _steteIcon = Images.Ok;
                            break;
                    }
                }
                return _steteIcon;
            }
            set
            {
                return;
            }
        }

        /// <summary>
        /// Only Alert makes an entry invalid, and Alert comes only from an Unset merge operation.
        /// </summary>
        public bool IsValid
        {
            get { return State != States.Alert; }
        }

        /// <summary>
        /// Disposes the cached bitmap before dropping it, then resets the state and both texts to
        /// null so the getters rebuild them from the new enum values.
        /// </summary>
        private void ClearDependentProperties()
        {
            if (_steteIcon != null)
            {
                _steteIcon.Dispose();
                _steteIcon = null;
            }
            _state = null;
            _mergeOperationAsText = null;
            _changeOperationAsText = null;
        }
    }


}
