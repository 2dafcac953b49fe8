/*
 * Evaluates named true/false conditions defined in a section of the device's configuration. The
 * constructor finds that section. InitializeConditions walks every condition's expression tree,
 * collects the variable names used by enum-equality checks into a collection with no repeats, and
 * starts one asynchronous read for them. IsConditionValid turns a condition's first expression
 * into a LINQ expression tree, compiles it and runs it. The tree compares configured values with
 * the variables' values as they stand at that moment. Dispose releases the section and the item
 * collection.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using UIP.Configuration;
using UIP.Data;
using UIP.Network;
using NLog;

namespace UIP.Common
{
    public class ConditionManager : IConditionManager, IDisposable
    {
        IDevice _Device;
        Section _ConditionSection;
        private ItemCollection _ItemsToRead;
        private string _ConditionSectionName = "conditionSection";

        public ConditionManager(IDevice Device)
        {
            _ItemsToRead = new ItemCollection();
            _Device = Device;
            // Without a device configuration the section stays null, so InitializeConditions does
            // nothing and IsConditionValid returns false for every name.
            if(_Device.FDADeviceConfiguration != null)
                _ConditionSection = _Device.FDADeviceConfiguration.GetSection(_ConditionSectionName);
        }

        public void InitializeConditions()
        {
            if (_ConditionSection != null)
            {
                // Parse all the conditions available in FDA Device configuration section.                
                foreach (ConditionDefinition conditionDefn in _ConditionSection.Children)
                {
                    foreach (ExpressionDefinition expr in conditionDefn.Children)
                    {
                        ParseAndAddItemsToRead(expr);
                    }
                }

                if (_ItemsToRead.Count > 0)
                {
                    // All collected variables go into one read at priority 1, and the callback
                    // only logs how many results came back.
                    _Device.ReadAsync(new OperationContext() { Priority = 1 }, _ItemsToRead, readResult =>
                        {
                            Log.Debug("Result Received : " + readResult.ResultCollection.Count);
                        });
                }                
            }

        }

        public bool IsConditionValid(string name)
        {
            bool isValid = false;
            if (_ConditionSection != null)
            {
                ConditionDefinition condition = _ConditionSection.GetElement(name) as ConditionDefinition;
                if (condition == null)
                    return false;
                // Only the first expression under a condition is evaluated, and any further
                // children are ignored here.
                ExpressionDefinition expressionDefinition = condition.Children.ElementAtOrDefault(0) as ExpressionDefinition;

                isValid = RunExpression(expressionDefinition);

                Log.Debug("IsConditionValid Name : " + name + " Result : " + isValid);
            }

            return isValid;
        }

        /// <summary>
        /// Recurses through the whole tree. For Or(Eq a, Or(Eq b, Eq c)), the root is not an enum
        /// check, so its child a is added directly. The nested Or is not added, but each of its
        /// children is recursed into, so b and c are added as well.
        /// </summary>
        private void ParseAndAddItemsToRead(ExpressionDefinition exprDefn)
        {
            // Direct enumexpression
            if (exprDefn is EnumEqualExprDefinition)
            {
                AddItemsToRead(exprDefn as ComparisonExpressionDefinition);
            }
            exprDefn.Children.ToList().ForEach(C =>
            {
                if (C is EnumEqualExprDefinition)
                {
                    AddItemsToRead(C as ComparisonExpressionDefinition);
                }
                else
                {
                    C.Children.ToList().ForEach(E =>
                    {
                        ParseAndAddItemsToRead(E as ExpressionDefinition);
                    });
                }

            });
        }

        private void AddItemsToRead(ComparisonExpressionDefinition exprDefn)
        {
            if (exprDefn != null)
            {
                string varName = exprDefn.VarName;
                // Matching by name keeps a variable used by several conditions from being read
                // more than once.
                if (!_ItemsToRead.Contains(varName))
                    _ItemsToRead.Add(new Item(varName));
            }
        }

        private bool RunExpression(ExpressionDefinition expressionDefinition)
        {
            bool result = false;
            try
            {
                Expression expressionTree = BuildExpression(expressionDefinition);
                // The lambda takes no parameters because every value is baked in as a constant, so
                // the tree is rebuilt and recompiled on each call.
                var predicate = Expression.Lambda<Func<bool>>(expressionTree);
                var func = predicate.Compile();
                result = func();
            }
            catch (Exception ex)
            {
                // Any failure, such as a null sub-expression making Expression.Or or
                // Expression.Lambda throw ArgumentNullException, is logged and leaves the result
                // false.
                Log.Error("Exception occured while executing the expression : " + expressionDefinition.Name, ex);
            }
            return result;
        }

        private Expression BuildExpression(ExpressionDefinition expressionDefn)
        {
            Expression Expr = null;

            // Only Or and enum-equality nodes are handled, and any other kind yields null, which
            // makes evaluation fail and return false.
            if (expressionDefn is OrExprDefinition)
            {
                Expr = CreateOrExpression(expressionDefn as OrExprDefinition);
            }

            if (expressionDefn is EnumEqualExprDefinition)
            {
                Expr = CreateEnumEqualExpression(expressionDefn as EnumEqualExprDefinition);
            }

            return Expr;
        }

        private Expression CreateOrExpression(OrExprDefinition expressionDefn)
        {
            // Expression.Or on booleans evaluates both sides without short-circuiting. The
            // children fold from the left, so children a, b and c become Or(Or(a, b), c).
            Expression Expr = Expression.Or(
                BuildExpression(expressionDefn.Children.ElementAtOrDefault(0) as ExpressionDefinition),
                BuildExpression(expressionDefn.Children.ElementAtOrDefault(1) as ExpressionDefinition));

            // Create a expression tree for rest of the children
            if (expressionDefn.Children.Count > 2)
            {
                for (int index = 2; index < expressionDefn.Children.Count; index++)
                {
                    Expr = Expression.Or(Expr,
                        BuildExpression(expressionDefn.Children.ElementAtOrDefault(index) as ExpressionDefinition));
                }
            }
            return Expr;
        }


        private Expression CreateEnumEqualExpression(EnumEqualExprDefinition expressionDefn)
        {
            IVariable variable = _Device.GetOrCreateVariable(expressionDefn.VarName);

            // Returning null here makes the enclosing Or or the lambda throw, so a condition that
            // uses an unset variable evaluates to false.
            if (variable.Value == null)
            {
                Log.Debug("CreateEnumEqualExpression : variable " + variable.Name + " value is null. " );
                return null;
            }
            // The value is compared in its ToString form, so an integer 3 matches only when
            // PreCondition is "3".
            string valueString = variable.Value.ToString();
            // Variable value
            return Expression.Equal(
                    Expression.Constant(expressionDefn.PreCondition), Expression.Constant(valueString));
        }


        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Fields are set to null after disposal, so a second Dispose does nothing and later checks
        /// see no section.
        /// </summary>
        protected virtual void Dispose(bool disposable)
        {
            if (disposable)
            {
                // clear any resources and assign null
                if(_ConditionSection != null)
                {
                    _ConditionSection.Dispose();
                    _ConditionSection = null;
                }
                if(_ItemsToRead != null)
                {
                    _ItemsToRead.Dispose();
                    _ItemsToRead = null;
                }
            }
        }

    }
}
