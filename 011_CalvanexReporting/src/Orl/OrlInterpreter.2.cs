/*
 * Fills a spreadsheet XML template, held by the DOM provider, with data and writes the resulting
 * document to a stream. Execute first builds an execution context. When the template declares a
 * transform, a transformer may replace the incoming model, and its values are copied in unchanged
 * after protocol-model property names are added as variables. Otherwise BindModel turns protocol
 * fields or raw request values into typed values, and CreateContext coerces them to the declared
 * variable types. The template rows are then removed and the table is rebuilt from the context's
 * row queue, all inside a read unit of work, before stale count attributes are stripped and the
 * document is saved.
 */
using Calvanex.Reporting.Orl.Expressions;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using System.Collections;

namespace Calvanex.Reporting.Orl
{
    public class OrlInterpreter
    {
        #region Private members

        /// <summary>
        /// Parsed template with its rows, declared variables and the Table element that receives
        /// the output; EnssureProtocolModelVariables adds to its Variables and Execute rewrites its
        /// Table, so an interpreter changes the provider it is given.
        /// </summary>
        internal OrlDomProvider _dom;
        /// <summary>
        /// Resolved on first use of Value and stays null when no row holds a transform statement;
        /// SingleOrDefault throws if more than one does.
        /// </summary>
        private Lazy<TransformModelStatement> _transform;
        private IUnitOfWorkFactory _unitOfWork;

        public OrlInterpreter(OrlDomProvider dom) {
            _dom = dom; 
            _transform = new Lazy<TransformModelStatement>(GetTransform);
            // Execute opens a read unit of work from this factory only when it is not null.
            _unitOfWork = PContext.ExecutingModule.Database.UnitOfWorkFactory;
        }

        private TransformModelStatement GetTransform() {
            return _dom.Rows.SelectMany(r => r.Statements).OfType<TransformModelStatement>().SingleOrDefault();
        }

        /// <summary>
        /// Succeeds only when the type is or implements ICollection&lt;T&gt;, and then only if its
        /// first generic argument is an IEntity&lt;int&gt;; that argument is written to type even
        /// when the entity check then returns false.
        /// </summary>
        private bool TryGetCollectionType(Type collection, out Type type) {
            type = null;
            if (collection.GetInterfaces().Concat(new[] { collection }).Any(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(ICollection<>)) == false)
                return false;
            type = collection.GetGenericArguments().First();

            return typeof(IEntity<int>).IsAssignableFrom(type);
        }

        /// <summary>
        /// Adds one context entry per declared variable, in declaration order, using null for names
        /// absent from the model. A non-null value of a non-interface type is coerced: a sequence
        /// of that type collapses to its first element, or null when empty, and anything else goes
        /// through Convert.ChangeType, which throws when no conversion exists. Example: a string
        /// variable holding string[] {"a","b"} becomes "a".
        /// </summary>
        private ExecutionContext CreateContext(OrlModel model) {
            var ctx = new ExecutionContext(_dom);
            foreach (var variable in _dom.Variables) {
                object value;
                if (model.Values.TryGetValue(variable.Name, out value) == false) value = null;
                if (value != null && variable.Type.IsInterface == false) {
                    var enumerableType = typeof (IEnumerable<>).MakeGenericType(variable.Type);
                    if (enumerableType.IsAssignableFrom(value.GetType())) {
                        var enumerator = ((IEnumerable) value).GetEnumerator();
                        value = enumerator.MoveNext() ? enumerator.Current : null;
                    }
                    else
                    {
                        value = Convert.ChangeType(value, variable.Type);
                    }
                }
                ctx.Variables.Add(variable.Name, value);
            }
            return ctx;
        }


        /// <summary>
        /// Declares a variable for every public instance property of ProtocolModel that is not
        /// already declared, unwrapping Nullable&lt;T&gt; to T (an int? property becomes an int
        /// variable), so that transformed model values have declarations; repeated calls add
        /// nothing because existing names are skipped.
        /// </summary>
        private void EnssureProtocolModelVariables() {
            var variables = _dom.Variables.Select(v => v.Name).ToList();
            var properties = typeof(ProtocolModel).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (var modelProperty in properties) {
                if (variables.Contains(modelProperty.Name))
                    continue;
                var propertyType = modelProperty.PropertyType;

                if (propertyType.IsGenericType && typeof (Nullable<>).IsAssignableFrom(propertyType.GetGenericTypeDefinition()))
                    propertyType = propertyType.GetGenericArguments().First();

                _dom.Variables.Add(new FakeVariableDeclaration(propertyType, modelProperty.Name));
            }
        }

        /// <summary>
        /// Rewrites the model's values in place. With a ProtocolModel, six fixed keys are filled
        /// from it, and the commission and each attempt are loaded by id through repositories.
        /// Otherwise every declared variable is re-bound from the raw request value stored under
        /// its name, which is cast to string[].
        /// </summary>
        private void BindModel(OrlModel orlModel) {
            if (orlModel.ProtocolModel != null) {
                var attemptRepo = Repository.Of<Attempt>();
                var commissionRepo = Repository.Of<Commission>();

                orlModel.Values["Number"] = orlModel.ProtocolModel.Number;
                orlModel.Values["Date"] = orlModel.ProtocolModel.Date;
                orlModel.Values["Company"] = orlModel.ProtocolModel.Company;
                // CommissionId is stored as 0 when absent, while Commission is looked up with the
                // nullable id itself.
                orlModel.Values["CommissionId"] = orlModel.ProtocolModel.CommissionId.GetValueOrDefault();
                orlModel.Values["Commission"] = commissionRepo.GetById(orlModel.ProtocolModel.CommissionId);
                orlModel.Values["Attempts"] = orlModel.ProtocolModel.Attempts.Select(a => attemptRepo.LoadById(a)).ToList();
            } else {             
                foreach (var variable in _dom.Variables) {
                    // Fallback for a missing or unparseable request value: the compiled declared
                    // default, else a value type's zero value, else null.
                    var defaultValue = variable.DefaultValue != null ? variable.DefaultValue.Compile(null) :
                        variable.Type.IsValueType ? Activator.CreateInstance(variable.Type) : null;
                    string[] requestValues = null;
                    object requestValue;
                    if (orlModel.Values.TryGetValue(variable.Name, out requestValue))
                        requestValues = (string[])requestValue;
                    if (requestValues == null || requestValues.Length == 0) {
                        orlModel.Values[variable.Name] = defaultValue;
                        continue;
                    }
                    var value = defaultValue;
                    // Scalar types use only the first request value, and a failed parse keeps the
                    // default; an int variable given {"12","7"} becomes 12, while {"abc"} keeps
                    // its default.
                    if (typeof(DateTime).Equals(variable.Type)) {
                        DateTime date;
                        if (DateTime.TryParse(requestValues[0], out date)) value = date;
                    } else if (typeof(string).Equals(variable.Type)) {
                        value = requestValues[0];
                    } else if (typeof(int).Equals(variable.Type)) {
                        int i;
                        if (int.TryParse(requestValues[0], out i)) value = i;
                    } else if (typeof(double).Equals(variable.Type)) {
                        double d;
                        if (double.TryParse(requestValues[0], out d)) value = d;
                    } else if (typeof(IEntity<int>).IsAssignableFrom(variable.Type)) {
                        int entityId;
                        // Takes the first id other than "0", so {"0","5"} loads entity 5; with
                        // only "0" values, GetById is called with 0.
                        var entityIdValue = requestValues.FirstOrDefault(v => v != "0") ?? "0";
                        if (int.TryParse(entityIdValue, out entityId))
                            value = Repository.Of(variable.Type).GetById(entityId);
                    } else if (variable.Type.IsGenericType) {
                        Type collectionType;
                        if (TryGetCollectionType(variable.Type, out collectionType)) {
                            var repo = Repository.Of(collectionType);
                            int parsedId;
                            // Keeps every non-zero id that parses and maps it to a load; the
                            // sequence is deferred, so the loads run only when it is enumerated.
                            // For the ICollection<T> types the factory declares, CreateContext
                            // passes it on unchanged because those types are interfaces.
                            value = requestValues.Where(v => v != "0" && int.TryParse(v, out parsedId)).Select(v => repo.LoadById(int.Parse(v)));
                        }
                    }
                    orlModel.Values[variable.Name] = value;
                }
            }
        }

        #endregion

        #region Public members

        public void Execute(OrlModel model, Stream outputStream) {

            IUnitOfWork uoW = null;
            // Binding and row generation read through this unit of work, and the finally block
            // disposes it even when generation throws.
            if (_unitOfWork != null) uoW = _unitOfWork.CreateRead();
            try
            {
                OrlModel newModel = null;
                ExecutionContext ctx;
                if (_transform.Value != null)
                {
                    // The transform type is created through its parameterless constructor; a type
                    // that does not implement IModelTransformer yields null here and the normal
                    // binding path runs.
                    var transformer = Activator.CreateInstance(_transform.Value.Type) as IModelTransformer;
                    if (transformer != null)
                        newModel = transformer.Transform(model);
                }
                // A transformed model skips BindModel and CreateContext, so its values enter the
                // context without any type coercion.
                if (newModel != null)
                {
                    model = newModel;
                    ctx = new ExecutionContext(_dom);
                    EnssureProtocolModelVariables();
                    foreach (var kv in model.Values)
                        ctx.Variables.Add(kv);
                }
                else
                {
                    BindModel(model);
                    ctx = CreateContext(model);
                }

                // Clears the template rows from the output table; the loop below rebuilds the
                // table from the rows queued in the context.
                _dom.Table.Elements(XName.Get("Row", "urn:schemas-microsoft-com:office:spreadsheet")).Remove();
                // A plain row is rendered from a copy and dequeued here, but a foreach row is
                // never dequeued in this loop, so the loop ends only after
                // ForeachExecutionStrategy has taken it off the queue.
                while (ctx.Rows.Any()) {
                    var current = ctx.Rows.Peek();
                    if (current.IsForeachRow == false) {
                        _dom.Table.Add(XmlHelper.RemoveRowAttributes(current.ApplyStatements(ctx)));
                        ctx.Rows.Dequeue();
                        continue;
                    }
                    var strategy = new ForeachExecutionStrategy(ctx);
                    strategy.Execute(_dom.Table);
                }

            }
            finally
            {
                if (uoW != null)
                    uoW.Dispose();
            }

            // The generated row and column counts can differ from the template's, so the declared
            // expanded counts are removed rather than left to disagree with the content.
            var rows = _dom.Table.Attribute(XName.Get("ExpandedRowCount", "urn:schemas-microsoft-com:office:spreadsheet"));
            if (rows != null) rows.Remove();
            var columns = _dom.Table.Attribute(XName.Get("ExpandedColumnCount", "urn:schemas-microsoft-com:office:spreadsheet"));
            if (columns != null) columns.Remove();

            // Saves the whole document that owns the table, not only the table element.
            _dom.Table.Document.Save(outputStream);
        }
        #endregion
    }
}
