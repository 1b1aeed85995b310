/*
 * Wraps a shared game-logic context driven by JSON: the constructor parses the defs and asks the
 * subclass for the context, command, query and defs objects, SetDefs can swap in a patched set of
 * defs, and Init loads state and services into the context and raises DataInited. Commands go
 * through Execute, which records each one as a batch item in the ProcessingQueue and passes the
 * resulting changes to the subclass one path at a time.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Server;
using elravan.core;
using evtedor.slapi;
using UnityEngine;

namespace Elravan.SharedLogic
{
	abstract class NativeSharedLogicBase<TContext, TCommandAPI, TQueryAPI, TDefData, TGameData> : IDisposable, IServices, ISharedLogicBase<TCommandAPI, TQueryAPI, TDefData, TGameData> where TContext : Context
	{
		public event Action<TGameData> DataInited;

		public TCommandAPI Commands { get; private set; }
		public TQueryAPI Queries { get; private set; }
		public TDefData Defs { get; private set; }
		public TGameData Data { get; private set; }
		public TimeProvider TimeProvider { get; private set; }

		public virtual void SetDefs(string defs, string[] groups)
		{
			var defsObj = haxe.Json.parse(defs);
			_defData = _context.getPatchedDefs(defsObj, groups);
			_context.setDefs(_defData);
			Defs = InitDefs();
		}

		public void Init(string stateJson, string servicesJson)
		{
			var stateObj = haxe.Json.parse(stateJson);
			var servicesObj = ParseServices(servicesJson);
			// Uses whatever _defData holds, so SetDefs must come first for patched defs to apply.
			_context.init(stateObj, _defData, servicesObj);
			Data = InitGameData(stateObj);

			if (DataInited != null)
			{
				DataInited(Data);
			}
		}

		public void AddServices(string servicesJson)
		{
			_context.addServices((haxe.root.Array)haxe.Json.parse(servicesJson));
		}

		protected object _defData;

		protected readonly TContext _context;
		protected readonly ProcessingQueue _processingQueue;

		/// <summary>
		/// The abstract Init methods run inside this constructor, before any subclass constructor
		/// body, so they cannot rely on fields a subclass sets there.
		/// </summary>
		protected NativeSharedLogicBase(string defs, TimeProvider _timeProvider, ProcessingQueue processingQueue)
		{
			TimeProvider = _timeProvider;
			_processingQueue = processingQueue;

			_defData = haxe.Json.parse(defs);
			_context = InitContext();

			Commands = InitCommands();
			Queries = InitQueries();
			Defs = InitDefs();
		}

		protected abstract TContext InitContext();
		protected abstract TCommandAPI InitCommands();
		protected abstract TQueryAPI InitQueries();
		protected abstract TDefData InitDefs();
		protected abstract TGameData InitGameData(object src);
		public abstract void UseServiceResult(string id);
		public abstract void StoreServices();

		public virtual void Dispose()
		{
		}

		public string GetBuildId()
		{
			return Context.getBuildId();
		}

		protected abstract void DispatchChange(Stack<string> path, object value);
		protected abstract int LastCommandId { get; }
		protected abstract void AfterExecute();
		protected abstract void ProcessClientEvent(object data);

		private haxe.root.Array ParseServices(string servicesJson)
		{
			// Missing services become an empty array rather than a parse error.
			if (string.IsNullOrEmpty(servicesJson))
			{
				return new haxe.root.Array();
			}

			return (haxe.root.Array)haxe.Json.parse(servicesJson);
		}

		protected virtual object Execute(string name, haxe.root.Array args)
		{
			UnityEngine.Debug.Log("Executing command " + name + " with args " + args);

			// The id continues from the subclass's last command id, and the same id and time go to
			// both the context and the batch item, so the recorded item matches the executed
			// command.
			var id = LastCommandId + 1;
			var time = TimeProvider.GetTime();

			var result = _context.execute(id, time, name, args);
			_processingQueue.AddBatchItem(new BatchItem(id, time, name, haxe.Json.stringify(args), Convert.ToInt32(haxe.root.Reflect.field(result, "hash")), (string)haxe.root.Reflect.field(result, "changesDescription")));

			DispatchChanges((haxe.root.Array)haxe.root.Reflect.field(result, "changes"));
			AfterExecute();

			return haxe.root.Reflect.field(result, "result");
		}

		protected void DispatchChanges(haxe.root.Array changes)
		{
			for (var i = 0; i < changes.length; i++)
			{
				var change = (Change)changes[i];
				haxe.root.Array path;
				object value;

				// Only Set and Delete reach DispatchChange, Delete with a null value; ClientEvent
				// goes to ProcessClientEvent, the other known tags are skipped, and an unknown tag
				// throws.
				switch (change.getTag())
				{
					case "Set":
						path = (haxe.root.Array)((haxe.lang.ParamEnum)change).@params[0];
						value = ((haxe.lang.ParamEnum)change).@params[1];
						break;
					case "Delete":
						path = (haxe.root.Array)((haxe.lang.ParamEnum)change).@params[0];
						value = null;
						break;
					case "UseService":
						continue;
					case "CreateService":
						continue;
					case "Stat":
						continue;
					case "ClientEvent":
						ProcessClientEvent(((haxe.lang.ParamEnum)change).@params[0]);
						continue;
					default:
						throw new Exception("Invalid change");
				}

				var pathStack = new Stack<string>(path.length);
				// Pushing from the end leaves the first segment on top: path ["a","b"] pops "a"
				// then "b".
				for (var j = path.length; j-- > 0;)
				{
					pathStack.Push((string)path[j]);
				}
				DispatchChange(pathStack, value);
			}
		}
	}
}
