// Stand-in for the game engine's test tools (UnityEngine.TestTools) on NUnit: a [UnityTest] method
// returns an IEnumerator and runs by being stepped to its end, so a failing assertion inside it
// fails the test; [PrebuildSetup] runs the named IPrebuildSetup's Setup before the test.
using System;
using System.Collections;
using NUnit.Framework;
using NUnit.Framework.Interfaces;
using NUnit.Framework.Internal;
using NUnit.Framework.Internal.Builders;
using NUnit.Framework.Internal.Commands;

namespace UnityEngine.TestTools
{
    public interface IPrebuildSetup
    {
        void Setup();
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class PrebuildSetupAttribute : Attribute, ITestAction
    {
        readonly Type setup;

        public PrebuildSetupAttribute(Type setup)
        {
            this.setup = setup;
        }

        public ActionTargets Targets => ActionTargets.Test;

        public void BeforeTest(ITest test)
        {
            ((IPrebuildSetup)Activator.CreateInstance(setup)).Setup();
        }

        public void AfterTest(ITest test)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class UnityTestAttribute : NUnitAttribute, ISimpleTestBuilder, IImplyFixture, IWrapTestMethod
    {
        /// <summary>
        /// The returned IEnumerator is not a result to compare: an expected result is declared
        /// only so that NUnit accepts the return type, and Wrap never compares it.
        /// </summary>
        public TestMethod BuildFrom(IMethodInfo method, Test suite)
        {
            TestCaseParameters parameters = new TestCaseParameters(new object[0]) { ExpectedResult = null };
            return new NUnitTestCaseBuilder().BuildTestMethod(method, suite, parameters);
        }

        public TestCommand Wrap(TestCommand command)
        {
            return new StepToEnd(command.Test);
        }

        class StepToEnd : TestCommand
        {
            public StepToEnd(Test test) : base(test)
            {
            }

            public override TestResult Execute(TestExecutionContext context)
            {
                IEnumerator routine = (IEnumerator)Test.Method.Invoke(context.TestObject, new object[0]);
                while (routine.MoveNext())
                {
                }
                context.CurrentResult.SetResult(ResultState.Success);
                return context.CurrentResult;
            }
        }
    }
}
