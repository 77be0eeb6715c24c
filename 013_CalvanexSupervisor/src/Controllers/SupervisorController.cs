/*
 * Exposes HTTP endpoints under api/supervisor for process supervision. The lifecycle manager
 * starts, terminates or restarts the whole supervised set. The supervisor pauses, resumes, starts,
 * stops or restarts single processes by name, and nginx has its own manager. Each action awaits
 * the injected service and returns an empty 200, and because nothing is caught here, exceptions go
 * to the framework. Info and processes/info report state as JSON.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Calvanex.Supervisor.Domain;
using Calvanex.Supervisor.Domain.Repositories;
using Calvanex.Supervisor.Domain.Entities;
using Calvanex.Supervisor.Shared.ProcessManagement;

namespace Calvanex.Supervisor.Controllers
{
    /// <summary>
    /// The attribute sits on the whole controller, so every action here, the nginx ones included,
    /// is behind it.
    /// </summary>
    [Route("api/[controller]")]
    [AllowOnlyLocalRequests]
    public class SupervisorController : Controller
    {
        private readonly IConfiguration _config;
        private readonly Domain.ISupervisor _supervisor;
        private readonly ISupervisorLifecycleManager _supervisorLifecycleManager;
        private readonly IReadOnlyEntityRepository<CalvanexProcess> _calvanexProcessRepository;
        private readonly INginxLifecycleManager _nginxLifecycleManager;

        public SupervisorController(
            IConfiguration config,
            Domain.ISupervisor supervisor,
            ISupervisorLifecycleManager supervisorLifecycleManager,
            IReadOnlyEntityRepository<CalvanexProcess> calvanexProcessRepository,
            INginxLifecycleManager nginxLifecycleManager)
        {
            _config = config;
            _supervisor = supervisor;
            _supervisorLifecycleManager = supervisorLifecycleManager;
            _calvanexProcessRepository = calvanexProcessRepository;
            _nginxLifecycleManager = nginxLifecycleManager;
        }

        [HttpGet]
        [Route("info")]
        public IActionResult Info()
        {
            // Status and TrackAlive are the literal true for every listed process and are not read
            // from the supervisor. The whole IConfiguration object also goes into the reply under
            // Config.
            return Json(
                    new
                    {
                        Processes = _supervisor.GetSupervisedProcesses()
                        .Select(e => new
                        {
                            e.Id, 
                            e.Name, 
                            e.Port, 
                            e.ProxyPort,
                            e.Params, 
                            e.Settings,
                            e.ActivationKey,
                            e.DistributionLabel,
                            e.Quota,
                            Status = true,
                            TrackAlive = true
                        }).ToList(),
                        Config = _config
                    });
        }

        [HttpGet]
        [Route("processes/info")]
        public IActionResult ProcessInfo(string process)
        {
            // The process name is bound from the query string or form, and the reply only wraps
            // whatever IsAlive returns for it.
            return Json(new { IsAlive = _supervisor.IsAlive(process) });
        }

        [HttpPost]
        [Route("start")]
        public async Task<IActionResult> Start()
        {
            await _supervisorLifecycleManager.RunAsync(_supervisor);
            return Ok();
        }

        [HttpPost]
        [Route("terminate")]
        public async Task<IActionResult> Terminate(bool postgreRun)
        {
            // postgreRun is bound from the request and becomes false when absent, while Restart
            // always passes true.
            await _supervisorLifecycleManager.TerminateAsync(_supervisor, postgreRun);
            return Ok();
        }
        
        [HttpPost]
        [Route("restart")]
        public async Task<IActionResult> Restart()
        {
            // Termination is awaited to completion before RunAsync begins, so the two phases never
            // overlap.
            await _supervisorLifecycleManager.TerminateAsync(_supervisor, true);
            await _supervisorLifecycleManager.RunAsync(_supervisor);
            return Ok();
        }

        [HttpPost]
        [Route("processes/pause")]
        public async Task<IActionResult> Pause(string process)
        {
            await _supervisor.PauseAsync(process);
            return Ok();
        }

        [HttpPost]
        [Route("processes/resume")]
        public async Task<IActionResult> Resume(string process)
        {
            await _supervisor.ResumeAsync(process);
            return Ok();
        }

        [HttpPost]
        [Route("processes/start")]
        public async Task<IActionResult> Start(string process)
        {
            // This action shares the name Start with the parameterless action, and their distinct
            // routes keep them apart. The read-only process repository goes to the supervisor for
            // this call.
            await _supervisor.StartAsync(process, _calvanexProcessRepository);
            return Ok();
        }

        [HttpPost]
        [Route("processes/stop")]
        public async Task<IActionResult> Stop(string process)
        {
            await _supervisor.StopAsync(process);
            return Ok();
        }

        [HttpPost]
        [Route("processes/restart")]
        public async Task<IActionResult> Restart(string process)
        {
            // Stop finishes before Start begins. If Stop throws, Start is never attempted and the
            // exception reaches the caller.
            await _supervisor.StopAsync(process);
            await _supervisor.StartAsync(process, _calvanexProcessRepository);
            return Ok();
        }
        
        [HttpPost]
        [Route("nginx/start")]
        public IActionResult StartNginx()
        {
            // The nginx actions call synchronous manager methods and return 200 once those calls
            // come back.
            _nginxLifecycleManager.Start();
            return Ok();
        }

        [HttpPost]
        [Route("nginx/stop")]
        public IActionResult StopNginx()
        {
            _nginxLifecycleManager.Stop();
            return Ok();
        }
        
        [HttpPost]
        [Route("nginx/restart")]
        public IActionResult RestartNginx()
        {
            _nginxLifecycleManager.Restart();
            return Ok();
        }     
    }
}
